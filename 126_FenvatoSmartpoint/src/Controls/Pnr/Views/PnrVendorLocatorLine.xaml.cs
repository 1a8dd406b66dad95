using System.Windows.Controls;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrVendorLocatorLine.xaml
    /// </summary>
    public partial class PnrVendorLocatorLine : Span
    {
        /// <summary>
        /// Inline Span whose content is declared in XAML; the constructor's only job is loading
        /// that markup via InitializeComponent.
        /// </summary>
        public PnrVendorLocatorLine()
        {
            InitializeComponent();
        }
    }
}
