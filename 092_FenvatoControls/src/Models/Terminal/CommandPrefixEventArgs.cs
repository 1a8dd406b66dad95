/*
 * Event data for a terminal command that also carries a text, set at construction and replaceable
 * afterwards.
 */
using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Models.Terminal
{
    public class CommandPrefixEventArgs : CommandEventArgs
    {
        public CommandPrefixEventArgs(string text, ITerminalCommand command) : base(command)
        {
            Text = text;
        }

        public string Text { get; set; }
    }
}
