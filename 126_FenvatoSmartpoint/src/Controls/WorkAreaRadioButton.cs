using System.Windows.Controls;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// A work area's button of the work areas panel ("WorkAreasPanel") of the main window; the
    /// GallaDor framework locks and greys them while PNR Assist windows are minimized.
    /// </summary>
    public class WorkAreaRadioButton : RadioButton
    {
    }
}
