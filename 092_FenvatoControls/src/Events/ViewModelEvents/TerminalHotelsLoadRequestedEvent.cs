/*
 * Requests a hotel load from the terminal; CommandText stays null until it is set.
 */
namespace Fenvato.Controls.Events.ViewModelEvents
{
    public class TerminalHotelsLoadRequestedEvent
    {
        public TerminalHotelsLoadRequestedEvent()
        {
        }

        public string CommandText { get; set; }
    }
}
