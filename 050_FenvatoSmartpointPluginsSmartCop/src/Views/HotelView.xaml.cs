/*
 * Code-behind for the hotel view. It gives HotelViewModel the grid it copies from and forwards the
 * header checkbox's checked state to SelectAll.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Fenvato.Smartpoint.Plugins.SmartCopy.ViewModels;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Views 
{
    /// <summary>
    ///     Interaction logic for HotelView.xaml
    /// </summary>
    public partial class HotelView
    {
        private readonly HotelViewModel _vm;

        public HotelView(HotelViewModel vm)
        {
            InitializeComponent();
            // Assigned right after the XAML loads so RadGridView already exists.
            vm.RadGrid = RadGridView;
            _vm = vm;
        }

        private void CheckAllClick(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb != null)
            {
                var state = cb.IsChecked;
                // An indeterminate, null checkbox state is ignored.
                if (state != null)
                {
                    var isChecked = (bool) cb.IsChecked;
                    _vm.SelectAll(isChecked);
                }
            }
        }
    }
}
