/*
 * Represents the read-only *G command; text starting with "*G" is turned into a command, but only
 * exactly "*G", ignoring case, is valid.
 */
using System.Text.RegularExpressions;

using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Models.Terminal.Commands1P
{
    public class CommandStarG : TerminalCommandBase, IGetMPInfoCommand
    {
        #region Construction

        private const string CommandDefinition = "*G";

        public CommandStarG()
        {
        }

        public CommandStarG(string commandText)
            : base(commandText)
        {
        }
        #endregion Construction

        #region Properties

        public override string Command => CommandDefinition;

        public override Regex Pattern { get; } = new Regex(@"^\*G$", RegexOptions.IgnoreCase);

        public override bool IsReadOnly { get; } = true;

        /// <summary>
        /// Left false, so this command does not trigger a template update.
        /// </summary>
        public override bool IsInvokingCommandTemplatesUpdate { get; }

        #endregion Properties

        #region Methods
        public static bool TryGetCommand(string commandText, out CommandStarG command)
        {
            // The prefix test is case-sensitive, so "*g" returns false here even though Pattern
            // would accept it.
            return TryGetCommand(commandText, CommandDefinition, out command);
        }
        #endregion Methods
    }
}
