/*
 * Code-behind for the vertical hotel search view; construction only loads its XAML-defined
 * controls.
 */
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Views
{
    /// <summary>
    /// Interaction logic for HotelSearchVerticalView.xaml
    /// </summary>
    public partial class HotelSearchVerticalView 
    {
        public HotelSearchVerticalView()
        {
            InitializeComponent();
        }
    }
}
