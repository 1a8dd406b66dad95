using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// The segment heading of the itinerary remarks associated with it (PnrSegmentRemarkLineVM).
    /// </summary>
    public partial class PnrSegmentRemarkLine : Span
    {
        public PnrSegmentRemarkLine()
        {
            InitializeComponent();
        }
    }
}
