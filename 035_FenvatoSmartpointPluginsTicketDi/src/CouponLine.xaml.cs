/*
 * Renders one parsed ticket coupon as an inline span whose fare basis is a hyperlink to a fare
 * search. The ticket screen creates it from a matched coupon line and later fills the coupon's
 * FareConstruction and AllCouponsInTicket. The screen calls RemoveLinkFromFareBasis when no fare
 * construction was found. A click builds search criteria from that shared data and asks the host
 * to run the "ShowFareFinder" plugin command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.DesktopHelper;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.TicketDisplay
{
    /// <summary>
    /// Interaction logic for CouponLine.xaml
    /// </summary>
    public partial class CouponLine : Span
    {
        public TicketCoupon CouponProperty { get; set; }

        public CouponLine(TicketCoupon coupon)
        {
            InitializeComponent();

            this.CouponProperty = coupon;

            // Set the data context to this object.
            this.DataContext = this;
        }

        public void RemoveLinkFromFareBasis()
        {
            SmartRun run = new SmartRun();
            run.Text = this.CouponProperty.FareBasis;
            run.PadRight = 15;
            // The run is inserted before the link is removed, so the plain text, padded to 15,
            // takes the link's exact place among the span's inlines.
            this.Inlines.InsertAfter(this.FareBasisLink, run);
            this.Inlines.Remove(this.FareBasisLink);
        }

        private void Hyperlink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // This depends on the ticket screen having set FareConstruction and AllCouponsInTicket
            // after all coupons were parsed.
            FareConstruction fc = new FareConstruction(
                this.CouponProperty.FareConstruction,
                this.CouponProperty.AllCouponsInTicket.ToList().AsReadOnly());

            FareRelatedSegment selectedRs = null;
            // Picks the first related segment whose origin and destination codes equal this
            // coupon's airports; if none matches, null is passed on to GetFareSearchCriteria.
            foreach (FareRelatedSegment rs in fc.RelatedSegments)
            {
                if (rs.Origin.Code == this.CouponProperty.StartAirportCode && rs.Destination.Code == this.CouponProperty.EndAirportCode)
                {
                    selectedRs = rs;
                    break;
                }
            }

            AirfareSearch search = fc.GetFareSearchCriteria(selectedRs, string.Empty);
            Dictionary<string, object> Parameters = new Dictionary<string, object>();
            Parameters.Add("SearchCriteria", search);
            SmartpointWindow destinationWindow = App.UIHelper.LookForParentTypeInLogicalTree<SmartpointWindow>(
                this) as SmartpointWindow;
            Parameters.Add("ParentWindow", destinationWindow);
            
            try
            {
                // Any failure from the host or the fare finder is shown as a message instead of
                // leaving the mouse handler.
                App.HostContainer.InvokePluginCommand("ShowFareFinder", Parameters, null);
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }
    }
}
