/*
 * Code-behind of the customer information dialog: OK saves the view model supplied as DataContext
 * and closes the hosting window, while Cancel closes without saving.
 */
using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.CommonLibrary.Controls.CustomerInformation.ViewModels;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.CustomerInformation.Views
{
    /// <summary>The customer information dialog (its DataContext is a <see cref="CustomerInformationViewModel"/>).</summary>
    public partial class CustomerInformationControl : UserControl
    {
        public CustomerInformationControl()
        {
            this.InitializeComponent();
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as CustomerInformationViewModel;
            // Any other DataContext, or none, skips the save, but the window still closes.
            if (viewModel != null)
            {
                viewModel.Save();
            }

            this.Close();
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Close()
        {
            Window window = Window.GetWindow(this);
            // Does nothing when the control has no hosting Window.
            if (window != null)
            {
                window.Close();
            }
        }
    }
}
