using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.Plugins.SmartCopy.ViewModels;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Views
{
    /// <summary>
    /// The copy grid of the timetable tab; the grid is handed to the view model, which copies from it.
    /// </summary>
    public partial class TimeTableView : UserControl
    {
        private readonly TimeTableViewModel _vm;

        public TimeTableView(TimeTableViewModel vm)
        {
            InitializeComponent();
            vm.RadGrid = RadGridView;
            _vm = vm;
        }

        /// <summary>
        /// Ticks or clears every row, as the header check box is ticked or cleared.
        /// </summary>
        private void CheckAllClick(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb != null && cb.IsChecked != null)
            {
                _vm.SelectAll((bool)cb.IsChecked);
            }
        }
    }
}
