/*
 * Represents the HR rate-select command, which requires an integer parameter.
 */
using System.Text.RegularExpressions;

using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Models.Terminal.Commands1P
{
    /// <summary>
    /// Hotel HR command, e.g. HRX and terminal commands modifing it such as HRXCXL
    /// </summary>
    public class CommandHr1P: TerminalCommandBase, IRateSelectTerminalCommand
    {
        #region Construction
        public CommandHr1P()
        {
        }

        public CommandHr1P(string commandText)
            : base(commandText)
        {
        }
        #endregion  Construction

        #region TerminalCommandBase implementation

        public override string Command => "HR";

        public override Regex Pattern => CommandRegex;

        /// <summary>
        /// Never assigned, so always false.
        /// </summary>
        public override bool IsReadOnly { get; }

        public override bool RequireIntegerParameter => true;

        #endregion TerminalCommandBase implementation

        #region Fields
        /// <summary>
        /// Requires HR followed by a positive integer without leading zero: "HR2" and "HR15" pass,
        /// while "HR", "HR0" and "HR2X" fail.
        /// </summary>
        private static readonly Regex CommandRegex = new Regex(@"^HR[1-9][0-9]*$");
        #endregion Fields
    }
}
