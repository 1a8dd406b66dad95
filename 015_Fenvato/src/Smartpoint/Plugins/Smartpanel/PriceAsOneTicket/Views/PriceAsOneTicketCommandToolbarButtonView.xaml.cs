/*
 * Code-behind for a toolbar button view deriving from SmartCommandToolbarButton; its constructor
 * only loads the XAML-defined content.
 */
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.Views
{
    /// <summary>
    /// Interaction logic for PriceAsOneTicketCommandToolbarButtonView.xaml
    /// </summary>
    public partial class PriceAsOneTicketCommandToolbarButtonView : SmartCommandToolbarButton
    {
        public PriceAsOneTicketCommandToolbarButtonView()
        {
            // Builds the controls declared in the XAML markup; without this call the button shows
            // no content.
            InitializeComponent();
        }
    }
}
