using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.Views
{
    /// <summary>
    /// The price-as-one-ticket button of a terminal window's contextual toolbar in the multi-window
    /// layout; its Command (set by the service) opens the cheapest-fare popup.
    /// </summary>
    public partial class PriceAsOneTicketFlexToolbarButtonView : SmartContextualToolbarButton
    {
        public PriceAsOneTicketFlexToolbarButtonView()
        {
            InitializeComponent();
        }
    }
}
