/*
 * Code-behind for a SmartPnrCustomToolbarButton that adds no logic of its own; its layout comes
 * from the paired XAML markup.
 */
using System.Windows.Controls;

namespace Fenvato.GallaDor.Utils.Views
{
    /// <summary>
    /// Interaction logic for TripsStatsToolbarButtonView.xaml
    /// </summary>
    public partial class TripsStatsToolbarButtonView : Fenvato.Smartpoint.Controls.SmartPnrCustomToolbarButton
    {
        public TripsStatsToolbarButtonView()
        {
            // Builds the elements declared in that markup.
            this.InitializeComponent();
        }
    }
}
