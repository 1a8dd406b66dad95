using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrMiscellaneous.xaml
    /// </summary>
    public partial class PnrMiscellaneous : Span
    {
        /// <summary>
        /// Creates the miscellaneous run from the XAML; it is null until this call.
        /// </summary>
        public PnrMiscellaneous()
        {
            InitializeComponent();
        }
    }
}
