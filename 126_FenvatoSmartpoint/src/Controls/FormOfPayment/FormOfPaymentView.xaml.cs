using System.Windows.Controls;

namespace Fenvato.Smartpoint.Common
{
    /// <summary>The form-of-payment dialog (its DataContext is a <see cref="FormOfPaymentViewModel"/>).</summary>
    public partial class FormOfPaymentView : UserControl
    {
        public FormOfPaymentView()
        {
            this.InitializeComponent();
        }
    }
}
