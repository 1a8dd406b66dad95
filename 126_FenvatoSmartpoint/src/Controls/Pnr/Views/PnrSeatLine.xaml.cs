/*
 * Inline Span element; InitializeComponent in the constructor loads the children and bindings
 * declared in XAML.
 */
using System.Windows.Controls;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrSeatLine.xaml
    /// </summary>
    public partial class PnrSeatLine : Span
    {
        public PnrSeatLine()
        {
            InitializeComponent();
        }
    }
}
