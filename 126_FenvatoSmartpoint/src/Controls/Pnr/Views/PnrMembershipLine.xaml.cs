using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrMembershipLine.xaml
    /// </summary>
    public partial class PnrMembershipLine : Span
    {
        /// <summary>
        /// Builds the nested spans and number runs from the XAML in their display order.
        /// </summary>
        public PnrMembershipLine()
        {
            InitializeComponent();
        }
    }
}
