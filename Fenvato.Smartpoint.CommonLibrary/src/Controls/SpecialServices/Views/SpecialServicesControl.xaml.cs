/*
 * A special services dialog that creates its own SpecialServicesViewModel in the constructor. OK
 * saves through that model and then closes the hosting window, while Cancel only closes it. Both
 * go through CloseWindow, which does nothing when the view has no window.
 */
using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.CommonLibrary.Controls.SpecialServices.ViewModels;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.SpecialServices.Views
{
    /// <summary>The special services dialog; it brings its own view model as DataContext.</summary>
    public partial class SpecialServicesControl : UserControl
    {
        public SpecialServicesControl()
        {
            this.InitializeComponent();
            this.DataContext = new SpecialServicesViewModel();
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            // If the DataContext has been replaced from outside, the cast gives null, saving is
            // skipped, and the window still closes.
            var viewModel = this.DataContext as SpecialServicesViewModel;
            if (viewModel != null)
            {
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
            if (window != null)
            {
                window.Close();
            }
        }
    }
}
