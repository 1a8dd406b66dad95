/*
 * Inline Span element built entirely from its paired XAML; the constructor only loads that markup
 * into the instance.
 */
using System.Windows.Controls;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrCustomerIdLine.xaml
    /// </summary>
    public partial class PnrCustomerIdLine : Span
    {
        public PnrCustomerIdLine()
        {
            InitializeComponent();
        }
    }
}
