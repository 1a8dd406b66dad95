using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// A client file reference of the booking file (PnrClientFileLineVM).
    /// </summary>
    public partial class PnrClientFileLine : Span
    {
        public PnrClientFileLine()
        {
            InitializeComponent();
        }
    }
}
