/*
 * Closes the enclosing window when the view model in DataContext raises RequestClose. Each
 * DataContext change detaches the previous view model before attaching the new one, so only the
 * current one can close the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.CommonLibrary.Controls.CustomerInformation.ViewModels;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.CustomerInformation.Views
{
    /// <summary>
    /// The customer information dialog of the booking file (its DataContext is a
    /// <see cref="CustomerInfoViewModel"/>); OK and Cancel close the window that holds it.
    /// </summary>
    public partial class CustomerInformationView : UserControl
    {
        /// <summary>
        /// The view model currently subscribed to; null when DataContext is not a
        /// CustomerInfoViewModel.
        /// </summary>
        private CustomerInfoViewModel viewModel;

        public CustomerInformationView()
        {
            this.InitializeComponent();
            this.DataContextChanged += this.OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.viewModel != null)
            {
                // Detach first so a replaced view model cannot still close this window.
                this.viewModel.RequestClose -= this.OnRequestClose;
            }

            this.viewModel = this.DataContext as CustomerInfoViewModel;
            if (this.viewModel != null)
            {
                this.viewModel.RequestClose += this.OnRequestClose;
            }
        }

        private void OnRequestClose(object sender, EventArgs e)
        {
            // GetWindow returns null when the control is not hosted in a window; then nothing
            // closes.
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                window.Close();
            }
        }
    }
}
