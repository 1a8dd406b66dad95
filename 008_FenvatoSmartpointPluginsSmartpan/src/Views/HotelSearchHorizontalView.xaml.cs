/*
 * Code-behind for the horizontal hotel search view; construction only loads its XAML-defined
 * controls.
 */
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Views
{
    /// <summary>
    /// Interaction logic for HotelSearchHorizontalView.xaml
    /// </summary>
    public partial class HotelSearchHorizontalView 
    {
        public HotelSearchHorizontalView() : base()
        {
            InitializeComponent();
        }
    }
}
