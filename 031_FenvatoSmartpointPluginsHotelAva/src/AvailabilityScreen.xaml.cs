using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Globalization;

using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

using Fenvato.TravelData.Request;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    /// <summary>
    /// Interaction logic for AvailabilityScreen.xaml
    /// </summary>
    public partial class AvailabilityScreen : SmartParagraph
    {
        #region Constructors
        /// <summary>
        /// AvailabilityScreen Constructor method
        /// </summary>
        /// <param name="plugin">Current plugin</param>
        /// <param name="terminal">Current terminal</param>
        /// <param name="hotelSearch">Search parameters for hotel availability public search</param>
        /// <param name="searchResponse">HotelResponse object with a list of HotelProperty objects loaded</param>
        /// <param name="insertAfter">Position where the screen would be placed, -1 means at the end of the terminal but the last line (input line)</param>
        public AvailabilityScreen(HostPlugin plugin, TEControl terminal, HotelSearch hotelSearch, HotelResponse searchResponse, Nullable<Int32> insertAfter)
        {
            // Builds the named XAML elements (MoreLink, AvailLines, AdvertisingLines), so it must
            // run before anything below touches them.
            this.InitializeComponent();

            this.Padding = new Thickness(0, 0, 0, 0);
            this.Margin = new Thickness(0);

            this.ParentPlugin = plugin;
            this.TerminalControl = terminal;
            this.SearchParameters = hotelSearch;
            this.SearchResponse = searchResponse;
            this.InsertAfter = insertAfter;
            this.Lines = new Dictionary<int, AvailabilityLine>();

            // DataContext is set before the first page is processed so bindings on LocationHeader,
            // CheckInDate and CheckOutDate resolve against this screen.
            this.DataContext = this;            

            // The constructor loads the first page at once, so the search response must already
            // hold at least one property; DistanceUnits reads Properties[0].
            ProcessHotelAvailabilitySearch();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Current Plugin
        /// </summary>
        public HostPlugin ParentPlugin { get; private set; }

        /// <summary>
        /// Search parameters for hotel availability public search
        /// </summary>
        public HotelSearch SearchParameters { get; private set; }

        /// <summary>
        /// HotelResponse object with a list of HotelProperty objects loaded
        /// </summary>
        public HotelResponse SearchResponse { get; private set; }

        /// <summary>
        /// Current Terminal
        /// </summary>
        public TEControl TerminalControl { get; private set; }

        /// <summary>
        /// Token for the next page of hotel public availability search
        /// </summary>
        public String MoreHotelsToken { get; private set; }

        /// <summary>
        /// Available lines on the Hotel Availability Screen
        /// </summary>
        public Dictionary<Int32, AvailabilityLine> Lines { get; private set; }

        /// <summary>
        /// Hotel Search Reference Point
        /// </summary>
        public String LocationHeader
        {
            get
            {
                // Comes straight from the response, so it changes when a later page replaces
                // SearchResponse.
                return this.SearchResponse.ReferencePoint;
            }
        }

        /// <summary>
        /// Start date from the Hotel Search
        /// </summary>
        public String CheckInDate
        {
            get
            {
                // Fixed en-US culture and ToUpper keep month names in terminal form whatever the
                // user's locale, e.g. 5 March gives "05MAR".
                return this.SearchParameters.CheckInDate.ToString("ddMMM",
                    CultureInfo.GetCultureInfo("en-US")).ToUpper();
            }
        }

        /// <summary>
        /// End date from the Hotel Search
        /// </summary>
        public String CheckOutDate
        {
            get
            {
                return this.SearchParameters.CheckOutDate.ToString("ddMMM",
                    CultureInfo.GetCultureInfo("en-US")).ToUpper();
            }
        }

        /// <summary>
        /// Distance units where the results belong
        /// </summary>
        public String DistanceUnits
        {
            get
            {
                // Reads only the first property's unit, so an empty Properties list throws here;
                // every property is assumed to share one unit.
                return Common.GetFullDistanceUnit(this.SearchResponse.Properties[0].DistanceUnit);
            }
        }

        private Nullable<Int32> _insertAfter;
        /// <summary>
        /// Position where the screen would be placed, -1 means at the end of the terminal but the last line (input line)
        /// </summary>
        public Nullable<Int32> InsertAfter
        {
            get
            {
                return this._insertAfter;
            }
            private set
            {
                this._insertAfter = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Read the Search Response and load the information about the Hotel Availability results to show on the terminal.
        /// </summary>
        public void ProcessHotelAvailabilitySearch()
        {
            // Check all the elements of the response to configure the elements on the screen
            LoadHeadlines(this.SearchResponse);

            // Headlines are loaded before the lines, so the advertising span sits ahead of the
            // hotel lines added next.
            AddLines(this.SearchResponse);

            if (this.SearchResponse.AdditionalResultsAvailable)
            {
                // The click handler is attached only when more results exist; otherwise the link
                // is removed from the paragraph so it never shows.
                this.MoreLink.MouseLeftButtonDown += new MouseButtonEventHandler(MoreLink_MouseLeftButtonDown);
            }
            else
            {
                this.Inlines.Remove(this.MoreLink);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// For each property, add a new availability line
        /// </summary>
        /// <param name="hotelResponse">Public available hotels from Hotel Search</param>
        private void AddLines(HotelResponse hotelResponse)
        {
            // Counts error messages already used; it persists across properties in one call but
            // starts again at zero on each page.
            Int32 countproptoose = 0;
            String hotelMessage;
            foreach (HotelProperty property in hotelResponse.Properties)
            {
                hotelMessage = String.Empty;

                // Numbers continue from lines already on screen, so a second page of 10 after a
                // first page of 10 starts at 11; this also keeps dictionary keys unique.
                Int32 lineNumber = this.Lines.Count + 1;

                //If the hotel is not available then get the error mesaage from the error messages always are the same order

                if (property.Availability.Equals(Fenvato.TravelData.HotelAvailability.PropertyIsNotAvailable) && property.MinimumRate <= 0 && hotelResponse.ErrorMessages != null && hotelResponse.ErrorMessages.Count > countproptoose)
                {
                    // Error messages are consumed in order, one per unavailable property with no
                    // rate; once they run out the remaining such hotels get an empty message.
                    hotelMessage = hotelResponse.ErrorMessages[countproptoose];
                    countproptoose++;
                }

                AvailabilityLine line = new AvailabilityLine(property, lineNumber, hotelMessage, this.SearchParameters, this.InsertAfter);
                this.Lines.Add(lineNumber, line);
                // Lines go into AvailLines after the advertising span, so paging appends below
                // earlier results rather than replacing them.
                this.AvailLines.Inlines.Add(line);
            }
        }

        /// <summary>
        /// Load Advertising Headlines for the Hotel Properties List
        /// </summary>
        /// <param name="hotelResponse">Public available hotels from Hotel Search</param>
        private void LoadHeadlines(HotelResponse hotelResponse)
        {
            //first try to remove the advertised headlines already added
            this.AvailLines.Inlines.Remove(this.AdvertisingLines);

            //second clear old results (e.g. back/more links)
            this.AdvertisingLines.Inlines.Clear();

            //if the results has no headlines return out of this method, nothing else to do
            if (hotelResponse.AdvertisingHeadlines.Count == 0)
            {
                return;
            }

            //if there is at least one advertising headline then add the headline title before adding the headlines
            this.AvailLines.Inlines.Add(this.AdvertisingLines);

            //add a new hotel headline for each advertising headline on the reponse
            AdvertisingSection headlines = new AdvertisingSection(hotelResponse.AdvertisingHeadlines);
            this.AdvertisingLines.Inlines.Add(headlines);
        }

        /// <summary>
        /// Load more/less hotels available
        /// </summary>
        /// <param name="sender">Link clicked</param>
        /// <param name="e">Mouse event arguments</param>
        private void MoreLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            try
            {
                // Access the communication factory to perform the hotel properties search
                // using the parameters previously defined.
               
                CommunicationFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                // The new response replaces the old one, so LocationHeader and DistanceUnits now
                // reflect the latest page and the old response is passed in to fetch what follows
                // it.
                this.SearchResponse = factory.GetAdditionalHotelAvailability(
                    this.SearchParameters, this.SearchResponse);

                // Save the current scroll position
                double currentScroll = App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).VerticalOffset
                    + App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).ViewportHeight;

                // Check all the elements of the response to configure the elements on the screen
                LoadHeadlines(this.SearchResponse);

                // Adds to the existing Lines, so paged hotels are appended and numbered on from
                // the last shown line.
                AddLines(this.SearchResponse);

                if (!this.SearchResponse.AdditionalResultsAvailable)
                {
                    // Once the host reports no more results the link is removed; the handler is
                    // never re-attached, so further clicks cannot occur.
                    this.Inlines.Remove(this.MoreLink);
                }

                // The offset was captured before new content was added, so the view returns to
                // where the user was reading instead of jumping.
                App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).ScrollToVerticalOffset(currentScroll);

                // Three LineUp calls step the view back a few lines so the last previously visible
                // lines stay in sight above the new results.
                App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).LineUp();
                App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).LineUp();
                App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).LineUp();
            }
            catch (DesktopUserNotSignedOnException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "User not sign-on on " +
                    "[" + this.ToString() + "] executing MoreLink_MouseLeftButtonDown method");
                // Rethrow the error
                throw;   
            }
            catch (DesktopGeneralException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "DesktopGeneralException on " +
                    "[" + this.ToString() + "] executing MoreLink_MouseLeftButtonDown method");
                // Rethrow the error
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "DesktopKeyboardLockedException on " +
                    "[" + this.ToString() + "] executing MoreLink_MouseLeftButtonDown method");
                // Rethrow the error
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "DesktopInvalidXmlOrVersionException on " +
                    "[" + this.ToString() + "] executing ***** method");
                // Rethrow the error
                throw;
            }
            catch (DesktopResponseNullException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "DesktopResponseNullException on " +
                    "[" + this.ToString() + "] executing ***** method");
                // Rethrow the error
                throw;
            }
            catch (Exception ex)
            {
                // Log all errors occurring in the above lines
                Tracing.LogError(ex, ex.ToString());

                // Write the message into the transaction window of TEControl                    
                App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
            }
        }

        #endregion
    }
}
