/*
 * Code-behind for the unused tickets toolbar button, whose layout comes from its XAML markup; it
 * adds nothing else.
 */
using System.Windows.Controls;

namespace Fenvato.GallaDor.Utils.Views
{
    /// <summary>
    /// Interaction logic for UnusedTicketsToolbarButtonView.xaml
    /// </summary>
    public partial class UnusedTicketsToolbarButtonView : Fenvato.Smartpoint.Controls.SmartPnrCustomToolbarButton
    {
        public UnusedTicketsToolbarButtonView()
        {
            // Creates the child elements the markup declares.
            this.InitializeComponent();
        }
    }
}
