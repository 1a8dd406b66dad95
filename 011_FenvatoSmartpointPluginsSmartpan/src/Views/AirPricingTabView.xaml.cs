/*
 * Code-behind for the Air Pricing tab view, which only loads its XAML.
 */
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.Views
{
    public partial class AirPricingTabView : UserControl
    {
        public AirPricingTabView()
        {
            InitializeComponent();
        }
    }
}
