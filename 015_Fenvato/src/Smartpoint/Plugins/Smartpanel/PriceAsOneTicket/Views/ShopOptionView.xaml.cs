using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.Views
{
    /// <summary>
    /// Interaction logic for ShopOptionView.xaml.
    /// </summary>
    public partial class ShopOptionView : UserControl
    {
        /// <summary>
        /// Initializes the shop option view instance.
        /// </summary>
        public ShopOptionView()
        {
            // Builds the named segment list and the total price and currency blocks declared in
            // the XAML.
            InitializeComponent();
        }
    }
}
