using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrEmailAddressLine.xaml
    /// </summary>
    public partial class PnrEmailAddressLine : Span
    {
        /// <summary>
        /// Builds the six runs from the XAML; their XAML order is the order they appear.
        /// </summary>
        public PnrEmailAddressLine()
        {
            InitializeComponent();
        }
    }
}
