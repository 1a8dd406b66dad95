/*
 * Carries a booking terminal command as a TerminalCommandViewModelEvent; the constructor sets the
 * command, but its public setter lets it be replaced later.
 */
using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;
using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    public class LoadPnrTerminalEvent : TerminalCommandViewModelEvent
    {
        public LoadPnrTerminalEvent(IBookingTerminalCommand command)
        {
            Command = command;
        }

        public IBookingTerminalCommand Command { get; set; }
    }
}
