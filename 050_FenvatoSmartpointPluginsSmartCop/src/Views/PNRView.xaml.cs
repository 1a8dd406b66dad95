/*
 * Code-behind for the PNR view, which loads its XAML and suppresses bring-into-view scrolling from
 * a stack panel.
 */
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Views
{
    /// <summary>
    ///     Interaction logic for PNRView.xaml
    /// </summary>
    public partial class PNRView
    {
        public PNRView()
        {
            InitializeComponent();
        }

        private void StackPanelRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // Marking the request handled stops it from bubbling up, so an enclosing scroll viewer
            // does not scroll to the focused element.
            e.Handled = true;
        }
    }
}
