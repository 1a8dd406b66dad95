using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrPhoneLine.xaml
    /// </summary>
    public partial class PnrPhoneLine : Span
    {
        /// <summary>
        /// Creates the line and dot runs from the XAML, in that display order.
        /// </summary>
        public PnrPhoneLine()
        {
            InitializeComponent();
        }
    }
}
