/*
 * Code-behind for the horizontal car search view; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Views
{
    /// <summary>
    /// Interaction logic for CarSearchHorizontalView.xaml
    /// </summary>
    public partial class CarSearchHorizontalView : UserControl
    {
        public CarSearchHorizontalView()
        {
            InitializeComponent();
        }
    }
}
