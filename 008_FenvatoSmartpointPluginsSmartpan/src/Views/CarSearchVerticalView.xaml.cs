/*
 * Code-behind for the vertical car search view, whose constructor just builds the controls
 * declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Views
{
    /// <summary>
    /// Interaction logic for CarSearchVerticalView.xaml
    /// </summary>
    public partial class CarSearchVerticalView : System.Windows.Controls.UserControl
    {
        public CarSearchVerticalView()
        {
            InitializeComponent();
        }
    }
}
