/*
 * Constructs a WPF user control by loading its XAML-defined content; it adds no behavior of its
 * own.
 */
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Views
{
    /// <summary>
    /// Interaction logic for PassengersSelectionView.xaml
    /// </summary>
    public partial class PassengersSelectionView : UserControl
    {
        public PassengersSelectionView()
        {
            InitializeComponent();
        }
    }
}
