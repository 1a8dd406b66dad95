/*
 * Code-behind of the booking file remarks dialog: OK saves through the view model and closes the
 * hosting window, Cancel only closes it. CloseWindow is shared with the notepad history and
 * qualifiers dialogs.
 */
using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.CommonLibrary.Controls.BookingFileRemarks.ViewModels;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.BookingFileRemarks.Views
{
    /// <summary>The booking file remarks dialog; it brings its own view model as DataContext.</summary>
    public partial class BookingFileRemarksControl : UserControl
    {
        public BookingFileRemarksControl()
        {
            this.InitializeComponent();
            // Set locally, so it overrides any DataContext the parent would pass down.
            this.DataContext = new BookingFileRemarksViewModel();
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as BookingFileRemarksViewModel;
            if (viewModel != null)
            {
                // Saved before closing; a DataContext of another type skips the save but the
                // window still closes.
                viewModel.Save();
            }

            CloseWindow(this);
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            CloseWindow(this);
        }

        internal static void CloseWindow(DependencyObject view)
        {
            Window window = Window.GetWindow(view);
            // Does nothing when the control is not hosted in a Window.
            if (window != null)
            {
                window.Close();
            }
        }
    }
}
