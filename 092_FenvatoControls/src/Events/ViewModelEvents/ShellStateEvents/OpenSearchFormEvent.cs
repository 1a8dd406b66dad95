namespace Fenvato.Controls.Events.ViewModelEvents.ShellStateEvents
{
    /// <summary>
    /// The search form is to open.
    /// </summary>
    public class OpenSearchFormEvent : IControlEvent
    {
    }
}
