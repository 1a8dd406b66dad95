using System.Windows.Controls;

namespace Fenvato.Smartpoint.Controls.Advertisement.Views
{
    /// <summary>
    /// The place of the PNR viewer where the advertisement service's graphical ads are shown.
    /// </summary>
    public class GraphicalAdsView : UserControl
    {
    }
}
