/*
 * Renders one area heading of a car index as a clickable span and, when it is pressed, asks for
 * car availability across that area. The constructor stores the vendor location, the search, the
 * index response and the insertion point, then builds the header text at once. A left-button press
 * runs the request, which retargets the search at the area, queries the current terminal
 * connection and replaces the terminal content with results, vendor alerts or errors.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.CarAvailability
{
    /// <summary>
    /// Interaction logic for CarIndexAreaHeader.xaml
    /// </summary>
    public partial class CarIndexAreaHeader : Span
    {
        /// <summary>
        /// Full width of the header text plus its dash fill; the dash count is this width minus the
        /// text length.
        /// </summary>
        const int MAX_DISPLAY_LENGTH = 57;

        /// <summary>
        /// IndexResponse and VendorLocation must be non-null here, because the header text is built
        /// from them before the constructor returns.
        /// </summary>
        public CarIndexAreaHeader(CarVendorLocation vendorLocation, CarAvailabilitySearch carSearch, CarAvailabilityResponse indexResponse, int? insertAfter)
        {
            InitializeComponent();
            this.CarSearch = carSearch;
            this.VendorLocation = vendorLocation;
            IndexResponse = indexResponse;
            InsertAfter = insertAfter;
            this.DisplayAreaHeader();
        }

        public CarAvailabilitySearch CarSearch { get; set; }
        public CarVendorLocation VendorLocation { get; set; }
        public CarAvailabilityResponse IndexResponse { get; set; }
        public int? InsertAfter { get; set; }

        private void DisplayAreaHeader()
        {
            string head = string.Empty;
            string FillHead = string.Empty;

            // The city code is taken from the first vendor location in the index response, not
            // from this header's own location. With no locations, or a null city, the text is just
            // the category description padded with spaces.
            if (IndexResponse.VendorLocations.Count > 0 && IndexResponse.VendorLocations[0].City != null)
                    head = IndexResponse.VendorLocations[0].City.CityCode;

            head = head + " " + Common.GetLocationCategoryDescription(VendorLocation.Category, VendorLocation.PrimeLocation) + " ";
 
            // Pads an empty string with dashes to fill the remaining width. For example, a
            // 20-character head gets 37 dashes. A head longer than 57 characters makes PadRight
            // throw ArgumentOutOfRangeException.
            Header.BoundText = head;
            ((Run)FillHeader).Text = FillHead.PadRight(MAX_DISPLAY_LENGTH - head.Length, '-');
           

        }

        private void Area_Link_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.RequestForAvailability();
        }

        private void RequestForAvailability()
        {
            try
            {
                // Snapshots the terminal document before any result screen is placed, and hands
                // the snapshot to whichever screen is shown.
                PositionedFlowDocument prePlugInFlowDoc = new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));

                // Specific locations are cleared so the request is keyed on the location category
                // and city instead.
                CarSearch.SpecificLocations.Clear();
                CarSearch.LocationType = VendorLocation.Category;
                CarSearch.Location = VendorLocation.City;

                CommunicationFactory cmncFactry = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                CarAvailabilityResponse avlResp = cmncFactry.GetCarAvailability(CarSearch);

                // At most one screen is shown, checked in order: segments, then vendor alerts,
                // then error messages. A null response, or one with none of these, leaves the
                // terminal unchanged.
                if (avlResp != null && avlResp.Segments != null && avlResp.Segments.Count > 0)
                {
                    var availability = new AvailabilityScreen(null, App.UIHelper.CurrentTEControl, CarSearch, avlResp, string.Empty, InsertAfter, prePlugInFlowDoc);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, availability, true);
                }
                else if (avlResp != null && avlResp.VendorAlerts != null && avlResp.VendorAlerts.Count > 0)
                {
                    var alerts = new AvailabilityVendorAlerts(avlResp, prePlugInFlowDoc);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, alerts, true);
                }
                else if (avlResp != null && avlResp.ErrorMessages != null && avlResp.ErrorMessages.Count > 0)
                {
                    var errors = new AvailabilityErrorsScreen(avlResp, prePlugInFlowDoc);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, errors, true);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                // Desktop exceptions like this one are logged at verbose level and rethrown to the
                // caller.
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing Header_Link_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing Header_Link_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing Header_Link_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception stops here, and only its message is written to the terminal.
                App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
            }
        }
    }
}
