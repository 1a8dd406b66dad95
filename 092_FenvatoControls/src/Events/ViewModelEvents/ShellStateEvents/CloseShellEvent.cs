namespace Fenvato.Controls.Events.ViewModelEvents.ShellStateEvents
{
    /// <summary>
    /// The shell is closing.
    /// </summary>
    public class CloseShellEvent : IControlEvent
    {
    }
}
