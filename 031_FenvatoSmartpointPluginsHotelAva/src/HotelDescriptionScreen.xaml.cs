using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Plugins;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Request;


using Fenvato.TravelData;
using Fenvato.TravelData.Request;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    /// <summary>
    /// Interaction logic for HotelDescriptionScreen.xaml
    /// </summary>
    public partial class HotelDescriptionScreen : SmartParagraph
    {

        #region Construvtors
        /// <summary>
        /// HotelDescriptionScreen Constructor method
        /// </summary>
        public HotelDescriptionScreen(HotelProperty hotel, SmartParagraph parentScreen, PositionedFlowDocument flowDoc)
        {
            // Initialize the component
            this.InitializeComponent();

            // The hotel must be non-null and carry check-in and check-out times;
            // AddHeaderInformation reads their values without a check.
            this.Hotel = hotel;
            this.ParentScreen = parentScreen;
            this.PreviousScreen = flowDoc;

            // set the context
            this.DataContext = this;


            // Call the methods to print the XAML.  This serves as a default
            // for the control
            this.AddKeywordLines();
            // Runs after the keyword lines so the back link is dropped or relabelled once the
            // content is in place.
            LoadBackLinkText();
        }

        /// <summary>
        /// Builds a description from an identifier and dates alone; with no parent screen the back
        /// link is removed.
        /// </summary>
        public HotelDescriptionScreen(string hotelPropertyId, DateTime checkInDate, DateTime checkOutDate)
        {
            // Initialize the component
            this.InitializeComponent();

            this.Hotel = null;
            this.ParentScreen = null;
            this.PreviousScreen = null;

            // Hotel stays null until the description call succeeds; on failure the screen keeps no
            // hotel and the header is left unset.
            this.AddLines(hotelPropertyId, checkInDate, checkOutDate);
            // set the context
            this.DataContext = this;
            LoadBackLinkText();


        }

        #endregion

        #region Public Properties
        public SmartParagraph ParentScreen
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the hotel
        /// </summary>
        public HotelProperty Hotel { get; private set; }

        /// <summary>
        /// Gets or sets the screen for back link click
        /// </summary>
        public PositionedFlowDocument PreviousScreen { get; set; }

        /// <summary>
        /// Gets the hotel name
        /// </summary>
        public string HotelName
        {
            get
            {
                // Long name first, falling back to the short name; with no hotel the result is
                // empty.
                string value = string.Empty;

                // If hotel has a value
                if (this.Hotel != null)
                {
                    // Set the hotel name to long or short name based on if there was
                    // a long name sent.
                    value = !string.IsNullOrEmpty(this.Hotel.LongName)
                                ? this.Hotel.LongName
                                : this.Hotel.ShortName;
                }

                // return the hotel name
                return value;
            }
        }

        /// <summary>
        /// Gets the from point information for the hotel property
        /// </summary>
        public string FromPoint
        {
            get
            {
                // Initialize the value
                string value = string.Empty;

                // if the hotel has a value
                if (this.Hotel != null)
                {
                    // Set the value to the proper format
                    value = string.Format(
                        "{0} {1}{2}    {3}",
                        this.Hotel.Location.Code,
                        this.Hotel.Distance.ToString("000"),
                        Common.GetDistanceUnit(this.Hotel.DistanceUnit),
                        Common.GetCompassPoint(this.Hotel.Direction));
                }
                // Return the value
                return value;
            }
        }

        /// <summary>
        /// Gets the CrypticCommand property
        /// </summary>
        public string CrypticCommand
        {
            get
            {
                // Initialize the value
                string value = string.Empty;

                // Check if this is a valid hotel
                if (this.Hotel != null)
                {
                    // format the value
                    value = string.Format(
                        ">HOD{0}{1}",
                        this.Hotel.CheckInDate.ToString("ddMMM",
                        CultureInfo.GetCultureInfo("en-US")),
                        this.Hotel.PropertyIdentifier).ToUpper();
                }
                return value;
            }
        }

        #endregion

        #region Private Methods

        private void LoadBackLinkText()
        {
            // With no parent the back link has nowhere to go, so it is removed from the paragraph.
            if (ParentScreen == null)
            {
                this.Inlines.Remove(this.BackLink);
            }
            else
            {
                // Only an index parent gets the translated text; other parents keep the link's
                // default text.
                if (ParentScreen.GetType().Equals(typeof(HotelIndexScreen)))
                {
                    // Expects the back link's first inline to be a SmartRun, as the XAML declares.
                    SmartRun tunnelRun = (SmartRun)this.BackLink.Inlines.First();
                    tunnelRun.BoundText = TranslationManager.Instance.Translate("BACK_TO_HOTEL_INDEX_LINK").ToString();
                }
            }
        }

        /// <summary>
        /// Create the keyword lines to represent the hotel description
        /// information.
        /// </summary>
        private void AddKeywordLines()
        {
            try
            {
                // Get the hotel description catogories
                CommunicationFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                // The header is filled only after this call returns, so a failure leaves the
                // address and time runs blank.
                ReadOnlyCollection<Keyword> keywords =
                    factory.GetHotelDescriptionCategories(this.Hotel).Keywords.AsReadOnly();

                // Configure the layout of the screen
                this.AddHeaderInformation();

                // Add the individual keyword lines
                this.AddKeywordLines(keywords);
            }
            catch (DesktopUserNotSignedOnException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "User not sign-on on " +
                    "[" + this.ToString() + "] executing AddKeywordLines method");
                // Rethrow the error
                throw;
            }
            catch (DesktopGeneralException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "DesktopGeneralException on " +
                    "[" + this.ToString() + "] executing AddKeywordLines method");
                // Rethrow the error
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "DesktopKeyboardLockedException on " +
                    "[" + this.ToString() + "] executing AddKeywordLines method");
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

        private void RemoveHeader()
        {

        }

        /// <summary>
        /// This helps to create the keyword lines to represent
        /// the hotel description information
        /// </summary>
        /// <param name="hotelIdentifier">Hotel Identifier</param>
        /// <param name="checkInDate">Check In Date</param>
        /// <param name="checkOutDate">Check Out Date</param>
        private void AddLines(string hotelIdentifier, DateTime checkInDate, DateTime checkOutDate)
        {

            try
            {
                //Create the Hotel Proeprty
                var availObject = new HotelProperty(hotelIdentifier, checkInDate, checkOutDate);

                // Get the hotel description categories
                ElsavanFactory factory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                // This path needs the factory to be a ElsavanFactory; any other type fails the
                // cast and ends in the general catch, which shows the message.
                ReadOnlyCollection<Keyword> keywords =
                    (factory as CommunicationFactory).GetHotelDescriptionCategories(availObject).Keywords.AsReadOnly();

                // Assigned only after the categories call succeeds, because the header and keyword
                // lines read from it.
                this.Hotel = availObject;

                // Configure the layout of the screen
                this.AddHeaderInformation();

                // Add the individual keyword lines
                this.AddKeywordLines(keywords);
            }
            catch (DesktopUserNotSignedOnException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "User not sign-on on " +
                    "[" + this.ToString() + "] executing AddKeywordLines method");
                // Rethrow the error
                throw;   
            }
            catch (DesktopGeneralException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "DesktopGeneralException on " +
                    "[" + this.ToString() + "] executing AddKeywordLines method");
                // Rethrow the error
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "DesktopKeyboardLockedException on " +
                    "[" + this.ToString() + "] executing AddKeywordLines method");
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

        /// <summary>
        /// Setup the header information for the hotel description screen
        /// </summary>
        private void AddHeaderInformation()
        {
            // Three address rows are always written; missing rows become a single space.
            this.Address1.BoundText = this.GetAddressLine(0);
            this.Address2.BoundText = this.GetAddressLine(1);
            this.Address3.BoundText = this.GetAddressLine(2);
            // Reading Value here throws when the hotel has no check-in or check-out time; minutes
            // are dropped by the cast to whole hours.
            this.CheckInTime.BoundText = this.LoadTime((int)Hotel.CheckInTime.Value.TotalHours);
            this.CheckOutTime.BoundText = this.LoadTime((int)Hotel.CheckOutTime.Value.TotalHours);
            // A space instead of null keeps the run in place with empty content.
            this.PhoneNumber.BoundText = this.Hotel.PhoneNumber ?? " ";
            this.FaxNumber.BoundText = this.Hotel.FaxNumber ?? " ";
        }

        /// <summary>
        /// Creates the keyword lines
        /// </summary>
        /// <param name="keywords">Collection of the keywords</param>
        private void AddKeywordLines(ReadOnlyCollection<Keyword> keywords)
        {
            // Ensure we have keywords
            if (keywords != null && keywords.Count > 0)
            {
                // Initialize the keyword count
                int keywordCount = 0;

                // Loop through each keyword
                foreach (Keyword key in keywords)
                {
                    // Create the line and add the line.
                    KeywordLine line = new KeywordLine(key, keywordCount, this.Hotel);
                    // Keyword numbering starts at zero and follows the order the host returned.
                    this.KeywordsSpan.Inlines.Add(line);
                    keywordCount++;
                }
            }
            else
            {
                // There are no keywords.  Remove the headers.
                this.Inlines.Remove(this.KeywordsSpan);
            }
        }

        /// <summary>
        /// Gets an address line
        /// </summary>
        /// <param name="line">Line number</param>
        /// <returns>Address line</returns>
        private string GetAddressLine(int line)
        {
            // Set default to a single space
            string value = " ";

            // Ensure the line number is valid
            if (Hotel.AddressLines != null && Hotel.AddressLines.Count >= line + 1 
                && !string.IsNullOrEmpty(Hotel.AddressLines[line]))
            {
                // "@" in the stored address is turned into a space before display.
                value = Hotel.AddressLines[line].Replace("@", " ");
            }

            // Return the line
            return value;
        }

        /// <summary>
        /// Loads the check-in or check-out time
        /// </summary>
        /// <param name="hours">Hours</param>
        /// <returns>Formatted time</returns>
        private string LoadTime(int hours)
        {
            // Inilitate the time string
            string time = string.Empty;

            // check for afternoon time
            if (hours > 12)
            {
                // Hours above 12 get "PM", so 15 gives "3PM"; morning hours get "AM", with
                // midnight as "12AM", and noon alone uses the "N" form, "12N".
                time = string.Format("{0}PM", hours - 12);
            }
            else if (hours < 12)
            {
                time = string.Format("{0}AM", hours == 0 ? 12 : hours);
            }
            else
            {
                time = string.Format("{0}N", hours);
            }

            // Return the time
            return time;
        }

        #endregion

        #region Events

        /// <summary>
        /// Go back
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Mouse event args</param>
        private void BackToHotelsLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, this.PreviousScreen, true);
            // Throws when ParentScreen is null; only an availability parent brings the button bar
            // back.
            if (ParentScreen.GetType().Equals(typeof(AvailabilityScreen)))
            {
                App.UIHelper.CurrentTEControl.ShowButtonBar();
            }
            // Marks the click handled so it does not bubble to the terminal after the content has
            // been swapped.
            e.Handled = true;
        }
        #endregion
    }
}
