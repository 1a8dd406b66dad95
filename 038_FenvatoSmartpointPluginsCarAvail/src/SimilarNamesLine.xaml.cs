/*
 * Shows one entry of a similar-place-names list and, when its place name is clicked, reruns the
 * car availability search for that place. The XAML binds to the properties because DataContext is
 * the instance itself. SimilarNamesScreen passes the same search object to every line, so a click
 * changes that shared search before sending it through the current terminal's connection. The
 * response picks the next screen in a fixed order: segments, then vendor locations, then places,
 * then error messages. The first non-empty collection decides.
 */
using System;
using System.Windows.Documents;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.CarAvailability
{
   
    /// <summary>
    /// Interaction logic for SimilarNamesLine.xaml
    /// </summary>
    public partial class SimilarNamesLine : Span
    {
        /// <summary>
        /// Initializes a new instance of the SimilarNamesLine class.
        /// </summary>
        /// <param name="lineNumber">Line number</param>
        /// <param name="place">Place object</param>
        /// <param name="search">CarAvailabilitySearch object</param>
        /// <param name="insertAfter">Line to insert</param>
        public SimilarNamesLine(int lineNumber, Place place, CarAvailabilitySearch search, int? insertAfter)
        {
            // The properties are plain auto-properties that raise no change notification, so they
            // are assigned before DataContext; the bindings then read the final values.
            this.InitializeComponent();
            this.LineNumber = lineNumber;
            this.Search = search;
            this.Place = place;
            // Not used by this line; forwarded unchanged to whichever screen handles the response.
            this.InsertAfter = insertAfter;
            this.DataContext = this;
        }

        /// <summary>
        /// Gets or sets Place
        /// </summary>
        public Place Place { get; set; }

        /// <summary>
        /// Gets or sets LineNumber
        /// </summary>
        public int LineNumber { get; set; }

        /// <summary>
        /// Gets or sets Search
        /// </summary>
        public CarAvailabilitySearch Search { get; set; }

        /// <summary>
        /// Gets or sets InsertAfter
        /// </summary>
        public int? InsertAfter { get; set; }

        /// <summary>
        /// Requests for availability.
        /// </summary>
        private void RequestForAvailability()
        {
            try
            {
                // The shared search object is mutated: its location becomes the chosen place and
                // its reference point is cleared. Other lines and later screens holding the same
                // search see these changes.
                this.Search.Location = this.Place.Location;
                this.Search.ReferencePoint = string.Empty;
                CommunicationFactory communicationFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                // The request goes through the communication factory of the current terminal
                // control's connection.
                CarAvailabilityResponse response = communicationFactory.GetCarAvailability(this.Search);

                // The checks run in this order, so a response holding both segments and places
                // shows only the availability screen.
                if (response != null && response.Segments != null && response.Segments.Count > 0)
                {
                    AvailabilityScreen crp = new AvailabilityScreen(null, App.UIHelper.CurrentTEControl, Search, response, string.Empty, InsertAfter);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, crp, true);
                }
                else if (response != null && response.VendorLocations != null && response.VendorLocations.Count > 0)
                {
                    CarIndexScreen cis = new CarIndexScreen(null, App.UIHelper.CurrentTEControl, Search, response, InsertAfter);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, cis, true);
                }
                else if (response != null && response.Places != null && response.Places.Count > 0)
                {
                    // A response with places again yields a similar-names list, so the user can
                    // narrow the choice another time.
                    SimilarNamesScreen sns = new SimilarNamesScreen(Search, response, InsertAfter);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, sns, true);
                }
                else if (response != null && response.ErrorMessages != null && response.ErrorMessages.Count > 0)
                {
                    // Reached only when no segments, vendor locations or places came back but
                    // error messages did.
                    AvailabilityErrorsScreen ces = new AvailabilityErrorsScreen(response);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, ces, true);
                }
                

            }
            catch (DesktopUserNotSignedOnException)
            {
                // All five desktop exception types are logged and rethrown to the caller; their
                // log text names the click handler.
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing PlaceNameLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing PlaceNameLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing PlaceNameLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (Fenvato.TravelData.DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Fenvato.TravelData.DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is shown as text in the terminal and not rethrown. A null or
                // empty response matches no branch above and leaves the screen unchanged.
                App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
            }
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonDown event of the PlaceNameLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void PlaceNameLink_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Runs on the preview (tunneling) mouse event for the place name link.
            RequestForAvailability();
        }
    }
}
