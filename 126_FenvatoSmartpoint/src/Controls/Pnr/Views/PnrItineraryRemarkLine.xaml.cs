/*
 * Inline Span built from its XAML; without the constructor's InitializeComponent call it would
 * render empty.
 */
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrItineraryRemarkLine.xaml
    /// </summary>
    public partial class PnrItineraryRemarkLine : Span
    {
        public PnrItineraryRemarkLine()
        {
            InitializeComponent();
        }
    }
}
