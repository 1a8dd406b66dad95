/*
 * Represents the HELP command; any text beginning with "HELP" is valid.
 */
using System.Text.RegularExpressions;

namespace Fenvato.Controls.Models.Terminal.Commands1P
{
    public class CommandHelp1P : TerminalCommandBase
    {
        #region Constructors
        public CommandHelp1P()
        {
        }

        public CommandHelp1P(string commandText)
            : base(commandText)
        {
        }
        #endregion Constructors

        #region TerminalCommandBase implementation

        public override string Command => "HELP";

        public override Regex Pattern { get; } = CommandRegex;

        public override bool IsReadOnly { get; }

        #endregion TerminalCommandBase implementation

        /// <summary>
        /// Puts a space between command and parameters, e.g. Parameters "HD" gives "HELP HD"; null
        /// parameters leave a trailing space, which the prefix pattern still accepts.
        /// </summary>
        public override string CommandText => $"{this.Command} {this.Parameters}";

        #region Fields
        private static readonly Regex CommandRegex = new Regex("^HELP");
        #endregion Fields
    }
}
