/*
 * WPF user control whose constructor only builds the elements defined in its XAML.
 */
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Views
{
    /// <summary>
    /// Interaction logic for PassengersSelectionView
    /// </summary>
    public partial class PassengersSelectionView : UserControl
    {
        public PassengersSelectionView()
        {
            InitializeComponent();
        }
    }
}
