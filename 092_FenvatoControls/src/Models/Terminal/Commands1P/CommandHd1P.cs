/*
 * Represents the HD command, which always reports that a hotel must be selected.
 */
using System.Text.RegularExpressions;

using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Models.Terminal.Commands1P
{
    public class CommandHd1P : TerminalCommandBase, IHotelSelectHdTerminalCommand
    {
        public bool NeedSelectHotel { get; } = true;
        #region Constructors
        public CommandHd1P()
        {
        }

        public CommandHd1P(string commandText)
            : base(commandText)
        {
        }
        #endregion Constructors

        #region TerminalCommandBase implementation

        public override string Command => "HD";

        public override Regex Pattern => CommandRegex;

        public override bool IsReadOnly { get; }

        public override bool RequireIntegerParameter => false;

        #endregion TerminalCommandBase implementation

        #region Fields
        /// <summary>
        /// Accepts bare "HD", a positive number with no leading zero such as "HD3", or one or more
        /// "*" segments of letters, digits, spaces and slashes such as "HD*A B/1"; "HD0" fails.
        /// </summary>
        private static readonly Regex CommandRegex = new Regex(@"^HD(([1-9][0-9]*)|(\*{1}[a-zA-Z0-9\s/]*){0,})?$");
        #endregion Fields
    }
}
