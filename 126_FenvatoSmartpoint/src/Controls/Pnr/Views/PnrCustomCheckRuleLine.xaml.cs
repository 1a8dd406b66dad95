/*
 * Inline WPF Span whose content and bindings are declared in its paired XAML; the code-behind only
 * loads that markup.
 */
using System.Windows.Controls;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrCustomCheckRuleLine.xaml
    /// </summary>
    public partial class PnrCustomCheckRuleLine : Span
    {
        public PnrCustomCheckRuleLine()
        {
            InitializeComponent();
        }
    }
}
