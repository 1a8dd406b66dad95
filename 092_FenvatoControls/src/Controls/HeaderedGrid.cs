using System.Windows.Controls;

namespace Fenvato.Controls.Controls
{
    /// <summary>
    /// A panel of content under a header, as the dialogs of the controls show it.
    /// </summary>
    public class HeaderedGrid : HeaderedContentControl
    {
    }
}
