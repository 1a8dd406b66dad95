/*
 * Models the read-only *MP entry, exposed through IGetMPInfoCommand. Command is always the fixed
 * definition. IsInvokingCommandTemplatesUpdate has no initializer, so it stays false, and parsing
 * is delegated to the base TryGetCommand with that definition.
 */
using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Models.Terminal.Commands1GV
{
	using System.Text.RegularExpressions;

	using Fenvato.Core.Helpers;

	public class CommandStarMP : TerminalCommandBase, IGetMPInfoCommand
    {
        private const string CommandDefinition = "*MP";
        public override Regex Pattern { get; } = CommandRegularExpressions.CommandStarMP;

        public override bool IsReadOnly { get; } = true;

        public CommandStarMP()
        { }

        public CommandStarMP(string commandText) : base(commandText)
        {
        }

        public override string Command => CommandDefinition;
		
	    public override bool IsInvokingCommandTemplatesUpdate { get; }

	    public static bool TryGetCommand(string commandText, out CommandStarMP command)
	    {
		    return TryGetCommand(commandText, CommandDefinition, out command);
	    }
    }
}
