/*
 * Inline Span whose visual content lives in the paired XAML, which InitializeComponent loads
 * during construction.
 */
using System.Windows.Controls;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrOsiLine.xaml
    /// </summary>
    public partial class PnrOsiLine : Span
    {
        public PnrOsiLine()
        {
            InitializeComponent();
        }
    }
}
