/*
 * Models the read-only *P entry, exposed through IGetPnrInfoCommand. Command is always the fixed
 * definition. IsInvokingCommandTemplatesUpdate has no initializer, so it stays false, and parsing
 * is delegated to the base TryGetCommand with that definition.
 */
using System.Text.RegularExpressions;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models.Terminal.Commands1GV
{
    public class CommandStarP : TerminalCommandBase, IGetPnrInfoCommand
    {
        private const string CommandDefinition = "*P";
        public override Regex Pattern { get; } = CommandRegularExpressions.CommandStarP;

        public override bool IsReadOnly { get; } = true;

        public CommandStarP()
        { }

        public CommandStarP(string commandText) : base(commandText)
        {
        }

        public override string Command => CommandDefinition;

	    public override bool IsInvokingCommandTemplatesUpdate { get; }

	    public static bool TryGetCommand(string commandText, out CommandStarP command)
	    {
		    return TryGetCommand(commandText, CommandDefinition, out command);
	    }
    }
}
