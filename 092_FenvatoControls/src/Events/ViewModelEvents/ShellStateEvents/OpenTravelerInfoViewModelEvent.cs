using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;
using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Events.ViewModelEvents.ShellStateEvents
{
    /// <summary>
    /// Opens the traveller information for a terminal command; the answer tells whether it opened.
    /// </summary>
    public class OpenTravelerInfoViewModelEvent : ViewModelEventWithResult<bool>
    {
        public OpenTravelerInfoViewModelEvent(ITerminalCommand command)
        {
            Command = command;
        }

        public ITerminalCommand Command { get; }
    }
}
