namespace Fenvato.Controls.Events
{
    /// <summary>
    /// The agent has typed in the terminal.
    /// </summary>
    public class TerminalInputEvent : IControlEvent
    {
    }
}
