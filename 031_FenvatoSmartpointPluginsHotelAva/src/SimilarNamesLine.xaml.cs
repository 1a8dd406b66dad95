using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;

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
    /// Interaction logic for SimilarNamesLine.xaml
    /// </summary>
    public partial class SimilarNamesLine : Span
    {
        #region Constructors
        /// <summary>
        /// SimilarNamesLine Constructor method
        /// </summary>
        /// <param name="place">Place to create the line</param>
        /// <param name="lineNumber">Line number for this entry</param>
        /// <param name="search">Hotel search</param>
        /// <param name="availabilityCall">Call availability or hotel information</param>
        /// <param name="insertAfter">Position where the screen would be placed, -1 means at the end of the terminal but the last line (input line)</param>
        public SimilarNamesLine(Place place, Int32 lineNumber, HotelSearch search, Boolean availabilityCall, Nullable<Int32> insertAfter)
        {
            // Must run before properties are set so the PlaceNameLink hyperlink exists for its
            // handler.
            this.InitializeComponent();

            this.Place = place;
            this.LineNumber = lineNumber;
            this.Search = search;
            this.AvailabilityCall = availabilityCall;
            this.InsertAfter = insertAfter;

            // Binding to this object lets the hyperlink text read from Place and LineNumber.
            this.DataContext = this;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Place available in a line
        /// </summary>
        public Place Place
        {
            get;
            set;
        }

        /// <summary>
        /// Line number for the similar name location
        /// </summary>
        public Int32 LineNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Hotel Search parameters
        /// </summary>
        public HotelSearch Search
        {
            get;
            set;
        }

        /// <summary>
        /// Determines what called the similar names, availability or hotel information.
        /// </summary>
        public Boolean AvailabilityCall
        {
            get;
            set;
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
            set
            {
                this._insertAfter = value;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Load available hotel properties for selected place
        /// </summary>
        private void LoadIndex()
        {
            try
            {
                // Access the communication factory to perform the hotel properties search
                // using the parameters previously defined.
                CommunicationFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;

                // Uses the search as changed by the click handler, which copied this line's place
                // into it first.
                HotelResponse hotelResponse = factory.GetHotelList(this.Search);

                // Create a new similar names screen object and populate the similar name 
                // information, insert it on the terminal.
                if (hotelResponse != null 
                    && hotelResponse.Properties != null 
                    && hotelResponse.Properties.Count > 0)
                {
                    // A non-empty list opens the numbered index; anything else, including a null
                    // response, falls through to the similar-names screen.
                    HotelIndexScreen indexScreen = new HotelIndexScreen(hotelResponse);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, indexScreen, true);
                }
                else
                {
                    // Create a new similar names screen object and populate the similar name 
                    // information, insert it on the terminal.
                    SimilarNamesScreen screen = new SimilarNamesScreen(this.Search, hotelResponse, this.AvailabilityCall, this.InsertAfter);
                    // Passes this line's availability flag, so a pick from this list stays in
                    // hotel information mode.
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screen, true);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "User not sign-on on " +
                    "[" + this.ToString() + "] executing LoadIndex method");
                // Rethrow the error
                throw;   
            }
            catch (DesktopGeneralException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "DesktopGeneralException on " +
                    "[" + this.ToString() + "] executing LoadIndex method");
                // Rethrow the error
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "DesktopKeyboardLockedException on " +
                    "[" + this.ToString() + "] executing LoadIndex method");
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
                // Write the message into the transaction window of TEControl                    
                App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
            }
        }

        /// <summary>
        /// Load hotel availability for the selected place
        /// </summary>
        private void LoadAvailability()
        {
            try
            {
                // Access the communication factory to perform the hotel properties search
                // using the parameters previously defined.
                CommunicationFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                // Runs with the location and reference point taken from the clicked place.
                HotelResponse hotelResponse = factory.GetHotelAvailability(this.Search);

                // Create a new availability screen object and populate the available hotel 
                // properties information, insert it on the terminal.
                if (hotelResponse != null
                    && hotelResponse.Properties != null
                    && hotelResponse.Properties.Count > 0)
                {
                    // No plugin is passed, so the new availability screen has a null ParentPlugin.
                    AvailabilityScreen screen = new AvailabilityScreen(null, App.UIHelper.CurrentTEControl, this.Search, hotelResponse, this.InsertAfter);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screen, true);
                }
                else if (hotelResponse != null
                    && hotelResponse.ErrorMessages != null
                    && hotelResponse.ErrorMessages.Count > 0)
                {
                    // If the response is not null and has no properties but there are error messages then
                    // show all the error messages in the screen.
                    AvailabilityErrorsScreen errorsScreen = new AvailabilityErrorsScreen(hotelResponse);
                    // When the response is null, or has neither properties nor errors, nothing is
                    // shown and the terminal is left as it was.
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, errorsScreen, true);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "User not sign-on on " +
                    "[" + this.ToString() + "] executing LoadAvailability method");
                // Rethrow the error
                throw;   
            }
            catch (DesktopGeneralException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "DesktopGeneralException on " +
                    "[" + this.ToString() + "] executing LoadAvailability method");
                // Rethrow the error
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                // Log the error
                Tracing.LogVerbose(
                    "DesktopKeyboardLockedException on " +
                    "[" + this.ToString() + "] executing LoadAvailability method");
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

        #region Events
        /// <summary>
        /// Execute command for availability or hotel identifier
        /// </summary>
        /// <param name="sender">Object clicked</param>
        /// <param name="e">Mouse event arguments</param>
        private void PlaceNameLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The shared search object is changed in place, so every later use of this search sees
            // the clicked place.
            this.Search.Location = this.Place.Location;
            this.Search.ReferencePoint = this.Place.Name;

            // The flag picks which call to make: availability when true, the hotel index when
            // false.
            if (this.AvailabilityCall)
            {
                LoadAvailability();
            }
            else
            {
                LoadIndex();
            }
        }
        #endregion
    }
}
