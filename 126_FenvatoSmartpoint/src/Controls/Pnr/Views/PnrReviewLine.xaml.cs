/*
 * Span-derived inline element defined in XAML; construction only loads that markup through
 * InitializeComponent.
 */
using System.Windows.Controls;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrReviewLine.xaml
    /// </summary>
    public partial class PnrReviewLine : Span
    {
        public PnrReviewLine()
        {
            InitializeComponent();
        }
    }
}
