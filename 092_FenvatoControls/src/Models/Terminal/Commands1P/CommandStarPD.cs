/*
 * Represents the read-only *PD command; only the exact text "*PD", matched without regard to case,
 * passes validation.
 */
using System.Text.RegularExpressions;

using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Models.Terminal.Commands1P
{
    /// <summary>
    /// *PD terminal command
    /// </summary>
    public class CommandStarPD : TerminalCommandBase, IGetPnrInfoCommand
    {
        #region Constructors

        private const string CommandDefinition = "*PD";

        public CommandStarPD()
        {
        }

        public CommandStarPD(string commandText)
            : base(commandText)
        {
        }
        #endregion Constructors

        #region TerminalCommandBase implementation

        public override string Command => CommandDefinition;

        public override Regex Pattern { get; } = new Regex(@"^\*PD$" , RegexOptions.IgnoreCase);

        public override bool IsReadOnly { get; } = true;

        /// <summary>
        /// False by default, replacing the base value of true.
        /// </summary>
        public override bool IsInvokingCommandTemplatesUpdate { get; }
        #endregion TerminalCommandBase implementation

        public static bool TryGetCommand(string commandText, out CommandStarPD command)
        {
            // True for any text beginning with "*PD" in upper case; e.g. "*PD 2" yields Parameters
            // "2", trimmed, making CommandText "*PD2", which fails the pattern.
            return TryGetCommand<CommandStarPD>(commandText, CommandDefinition, out command);
        }
    }
}
