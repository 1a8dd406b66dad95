/*
 * Renders one numbered vendor location line of a car index as a data-bound span and, when its
 * vendor link is pressed, asks for car availability at that single location. The constructor
 * stores the line's values and makes the span its own DataContext. Its read-only properties
 * therefore act as binding sources that format the vendor, location code, address and distance
 * from the stored location. The press handler uses the same snapshot, request, screen choice and
 * exception handling as the area header, but pins the search to this one location instead of a
 * category and city.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Plugins.CarAvailability;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.CarAvailability
{
    /// <summary>
    /// Interaction logic for CarIndexLine.xaml
    /// </summary>
    public partial class CarIndexLine : Span
    {
        public CarIndexLine(CarVendorLocation location, int lineNumber, CarAvailabilitySearch carSearch, int? insertAfter)
        {
            InitializeComponent();
            CarSearch = carSearch;
            LineNumber = lineNumber.ToString();
            Location = location;
            InsertAfter = insertAfter;
            // Bindings in the XAML resolve against this object's own properties.
            DataContext = this;

        }

        public string LineNumber { get; private set; }
        public CarVendorLocation Location { get; private set; }
        public CarAvailabilitySearch CarSearch { get; set; }
        public string VendorCode { get { return Location.Vendor.Code.ToString(); } }

        public string VendorIsLinkVendor
        {
            get
            {
                // Shows "+" for a location whose vendor is not a link vendor and "*" for one that
                // is.
                if (!Location.VendorIsLinkVendor)
                    return "+";

                return "*";
            }
        }

        public string VendorShortName { get { return Location.Vendor.ShortName.ToString().ToUpper(); } }

        /// <summary>
        /// Joins city code, category code and the location number formatted with at least two
        /// digits. For example, number 7 becomes "07" after the two codes, while a number of 100 or
        /// more keeps all its digits.
        /// </summary>
        public string LocationCode { get { return Location.City.Code.ToString() + Common.ToCode(Location.Category) + Location.Number.ToString("00"); } }
        public string Address { get { return Location.Address.ToString(); } }
        /// <summary>
        /// The distance text is trimmed of surrounding spaces before the compass heading code is
        /// appended, so no gap appears between them.
        /// </summary>
        public string CompassHeading { get { return Location.Direction.Distance.ToString().Trim() + Common.ToCode(Location.Direction.CompassHeading); } }
        public int? InsertAfter { get; set; }

        private void RequestForAvailability()
        {
            try
            {
                // Snapshots the terminal document before any result screen replaces it, and passes
                // it to whichever screen is shown.
                PositionedFlowDocument prePlugInFlowDoc = new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));

                // Any locations left from an earlier request are cleared, so this location ends up
                // as the only specific location.
                CarSearch.SpecificLocations.Clear();

                // With a location present, the vendor filter is emptied, so the request names only
                // the location rather than a vendor list.
                if (Location != null)
                    CarSearch.CarRentalVendors.Clear();

                CarSearch.SpecificLocations.Add(Location);

                CommunicationFactory cmncFactry = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                CarAvailabilityResponse avlResp = cmncFactry.GetCarAvailability(CarSearch);

                // At most one screen is shown, checked in order: segments, then vendor alerts,
                // then error messages. A null response, or one with none of these, changes
                // nothing.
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
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing VendorLink_PreviewMouseLeftButtonDown method ");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing VendorLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing VendorLink_PreviewMouseLeftButtonDown method");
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
                // Any other exception is handled here, with only its message shown in the
                // terminal.
                App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
            }

        }

        /// <summary>
        /// Uses the tunneling preview event, so the request starts before the bubbling mouse-down
        /// event is raised.
        /// </summary>
        private void VendorLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.RequestForAvailability();
        }

    }
}
