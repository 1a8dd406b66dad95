/*
 * Carries one CommandSp01Inside command as a TerminalCommandViewModelEvent; the constructor sets
 * it, but the public setter lets handlers swap it afterwards.
 */
using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;
using Fenvato.Controls.Models.Terminal.Commands1GV;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    public class LoadPreferencesTerminalEvent : TerminalCommandViewModelEvent
    {
        public LoadPreferencesTerminalEvent(CommandSp01Inside command)
        {
            Command = command;
        }

        public CommandSp01Inside Command { get; set; }
    }
}
