/*
 * Read-only HLT command whose pattern accepts the exact text "HLT" alone, so setting any non-empty
 * Parameters makes the command invalid.
 */
using System.Text.RegularExpressions;

namespace Fenvato.Controls.Models.Terminal.Commands1P
{
    public class CommandHlt1P : TerminalCommandBase
    {
        #region TerminalCommandBase implementation

        public override string Command => "HLT";

        public override Regex Pattern => CommandRegex;

        public override bool IsReadOnly => true;
        #endregion TerminalCommandBase implementation

        #region Fields
        private static readonly Regex CommandRegex = new Regex("^HLT$");
        #endregion Fields
    }
}
