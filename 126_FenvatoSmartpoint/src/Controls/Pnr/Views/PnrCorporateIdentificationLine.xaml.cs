using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// A corporate identification of the booking file (PnrCorporateIdentificationLineVM).
    /// </summary>
    public partial class PnrCorporateIdentificationLine : Span
    {
        public PnrCorporateIdentificationLine()
        {
            InitializeComponent();
        }
    }
}
