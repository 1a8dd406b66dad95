/*
 * Builds a WPF user control whose constructor only loads its XAML-defined content, with no further
 * logic.
 */
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Views
{
    /// <summary>
    /// Interaction logic for PassengersSelectionPricingView.xaml
    /// </summary>
    public partial class PassengersSelectionPricingView : UserControl
    {
        public PassengersSelectionPricingView()
        {
            InitializeComponent();
        }
    }
}
