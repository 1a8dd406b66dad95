using System;
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Common
{
    /// <summary>The form-of-payment dialog (its DataContext is a <see cref="FormOfPaymentViewModel"/>); OK and Cancel close its window.</summary>
    public partial class FormOfPaymentView : UserControl
    {
        private FormOfPaymentViewModel viewModel;

        public FormOfPaymentView()
        {
            this.InitializeComponent();
            this.DataContextChanged += this.OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.viewModel != null)
            {
                this.viewModel.RequestClose -= this.OnRequestClose;
            }

            this.viewModel = this.DataContext as FormOfPaymentViewModel;
            if (this.viewModel != null)
            {
                this.viewModel.RequestClose += this.OnRequestClose;
            }
        }

        private void OnRequestClose(object sender, EventArgs e)
        {
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                window.Close();
            }
        }
    }
}
