using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrManualDataLine.xaml
    /// </summary>
    public partial class PnrManualDataLine : Span
    {
        /// <summary>
        /// Loads an empty span from the XAML; this control defines no children of its own.
        /// </summary>
        public PnrManualDataLine()
        {
            InitializeComponent();
        }
    }
}
