/*
 * Code-behind for the availability view. It hands its outbound and inbound grids to
 * AvailabilityViewModel so the view model can copy from them, and it forwards the header checkbox
 * clicks to SelectAll.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Fenvato.Smartpoint.Plugins.SmartCopy.ViewModels;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Views
{
    public partial class AvailView
    {
        private readonly AvailabilityViewModel _vm;

        public AvailView(AvailabilityViewModel vm)
        {
            InitializeComponent();
            // Must happen before any copy, since the view model reads these grids directly.
            vm.RadGrid = RadGridView;
            vm.RadGridInbound = RadGridView2;
            _vm = vm;
        }

        private void CheckAllClick(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb != null)
            {
                var state = cb.IsChecked;
                // A null, indeterminate checkbox state is ignored, so the selection stays
                // unchanged.
                if (state != null)
                {
                    var isChecked = (bool) cb.IsChecked;
                    _vm.SelectAll(isChecked, false);
                }
            }
        }

        private void CheckAllClickInbound(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb != null)
            {
                var state = cb.IsChecked;
                if (state != null)
                {
                    var isChecked = (bool)cb.IsChecked;
                    // The second argument true marks this as the inbound grid's handler, while
                    // CheckAllClick passes false.
                    _vm.SelectAll(isChecked, true);
                }
            }
        }
    }
}
