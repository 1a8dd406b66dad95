using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// A vendor remark of the booking file (PnrVendorRemarkLineVM): number, dot, prefix, vendor and remark.
    /// </summary>
    public partial class PnrVendorRemarkLine : Span
    {
        public PnrVendorRemarkLine()
        {
            InitializeComponent();
        }
    }
}
