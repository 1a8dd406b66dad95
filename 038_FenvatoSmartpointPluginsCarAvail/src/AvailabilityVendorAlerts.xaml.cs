/*
 * Shows a car availability response's vendor alerts as a flow-document paragraph, one line per
 * alert, with an optional link back to the screen it was opened from. The constructor stores the
 * response and parent screen, then fills the alert span. When no parent screen is given, the back
 * link is removed.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.TravelData;
using Fenvato.CrypticConverter;
using Fenvato.Smartpoint.Common;
using Fenvato.DesktopHelper;

namespace Fenvato.Smartpoint.Plugins.CarAvailability
{
    /// <summary>
    /// Interaction logic for AvailabilityVendorAlerts.xaml
    /// </summary>
    public partial class AvailabilityVendorAlerts : SmartParagraph
    {
        public AvailabilityVendorAlerts(CarAvailabilityResponse response)
            : this(response, null) 
        {
        }

        /// <summary>
        /// The parentScreen argument is optional; the one-argument constructor passes null here,
        /// which hides the back link.
        /// </summary>
        public AvailabilityVendorAlerts(CarAvailabilityResponse response, PositionedFlowDocument parentScreen)
            : base()
        {
            InitializeComponent();
            Response = response;
            ParentScreen = parentScreen;
            LoadVendorAlerts();

            // Removing BackLink when there is no parent keeps its click handler from navigating to
            // a null screen.
            if (ParentScreen == null)
                this.Inlines.Remove(BackLink);
        }

        public CarAvailabilityResponse Response { get; set; }
        public PositionedFlowDocument ParentScreen { get; set; }

        #region *** METHODS ***
        
        private void LoadVendorAlerts()
        {
            Run _run;

            // Each alert joins the vendor code and location code with no separator, so vendor "ZE"
            // at "LAX" shows as "ZELAX - " followed by the message; an empty alert list leaves the
            // span empty.
            foreach (CarVendorAlert _alert in Response.VendorAlerts)
            {               
                _run = new Run(_alert.Vendor.Code + _alert.LocationCode + " - " + _alert.Message);
                this.VendorAlertsSpan.Inlines.Add(_run);
                this.VendorAlertsSpan.Inlines.Add(new LineBreak());
            }
        }

        #endregion

        #region *** EVENT HANDLERS ***

        private void BackLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Puts the stored parent screen back into the current terminal control.
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, ParentScreen, true);
        }

        #endregion


    }
}
