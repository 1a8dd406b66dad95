namespace Fenvato.Controls.Events.ViewModelEvents
{
    /// <summary>
    /// The help document window is to open.
    /// </summary>
    public class HelpDocumentOpenEvent : IControlEvent
    {
    }
}
