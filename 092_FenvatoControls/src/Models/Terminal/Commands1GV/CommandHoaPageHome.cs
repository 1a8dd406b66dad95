/*
 * Models the read-only HOA*PH entry. Command is always that fixed definition, and Pattern exposes
 * CommandRegularExpressions.CommandHoaPageHome. TryGetCommand hands the text and the definition to
 * the base class helper to build the instance.
 */
using System.Text.RegularExpressions;
using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models.Terminal.Commands1GV
{
    public class CommandHoaPageHome : TerminalCommandBase
    {
        private const string CommandDefinition = "HOA*PH";
        public override Regex Pattern { get; } = CommandRegularExpressions.CommandHoaPageHome;

        public override bool IsReadOnly { get; } = true;

        public CommandHoaPageHome()
        { }

        public CommandHoaPageHome(string commandText) : base(commandText)
        {
        }

        public override string Command => CommandDefinition;

        public static bool TryGetCommand(string commandText, out CommandHoaPageHome command)
        {
            return TryGetCommand(commandText, CommandDefinition, out command);
        }
    }
}
