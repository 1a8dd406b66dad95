/*
 * WPF user control code-behind; all of its content comes from the matching XAML markup.
 */
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Views
{
    /// <summary>
    /// Interaction logic for PassengersSelectionPricingView
    /// </summary>
    public partial class PassengersSelectionPricingView : UserControl
    {
        public PassengersSelectionPricingView()
        {
            // Must run before any named element from the markup is accessed.
            InitializeComponent();
        }
    }
}
