using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrGlobalInfoLine.xaml
    /// </summary>
    public partial class PnrGlobalInfoLine : Span
    {
        /// <summary>
        /// Loads an empty span from the XAML, so content must be added by code or bindings.
        /// </summary>
        public PnrGlobalInfoLine()
        {
            InitializeComponent();
        }
    }
}
