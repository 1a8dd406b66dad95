/*
 * Span-based inline element whose children come from paired XAML, which InitializeComponent loads
 * in the constructor.
 */
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrInvoiceRemarkLine.xaml
    /// </summary>
    public partial class PnrInvoiceRemarkLine : Span
    {
        public PnrInvoiceRemarkLine()
        {
            InitializeComponent();
        }
    }
}
