using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrDividedLine.xaml
    /// </summary>
    public partial class PnrDividedLine : Span
    {
        /// <summary>
        /// Builds the record link from the XAML, as the only child of this span.
        /// </summary>
        public PnrDividedLine()
        {
            InitializeComponent();
        }
    }
}
