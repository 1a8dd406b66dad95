/*
 * Code-behind for the passenger selection view, which only loads its XAML.
 */
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.Views
{
    public partial class PassengersSelectionPricingView : UserControl
    {
        public PassengersSelectionPricingView()
        {
            InitializeComponent();
        }
    }
}
