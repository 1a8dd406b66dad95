/*
 * Represents the read-only HOA*R entry: TryGetCommand passes the text and the HOA*R definition to
 * the base class, and Command always reports HOA*R.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models.Terminal.Commands1GV
{
    [SuppressMessage("Microsoft.Design", "CA1010:Generic interface should also be implemented", Justification = "Not needed here.")]
    public class CommandHoaReset : TerminalCommandBase
    {
        /// <summary>
        /// Returned unchanged by Command, whatever text the instance was built from.
        /// </summary>
        private const string CommandDefinition = "HOA*R";

        public override Regex Pattern { get; } = CommandRegularExpressions.CommandHoaReset;

        /// <summary>
        /// Read-only like the star entries in this document, unlike the HOC and HOU search entries,
        /// which return false.
        /// </summary>
        public override bool IsReadOnly { get; } = true;

        public CommandHoaReset()
        {
        }

        public CommandHoaReset(string commandText)
            : base(commandText)
        {
        }

        public override string Command
        {
            get
            {
                return CommandDefinition;
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Not needed here.")]
        public static bool TryGetCommand(string commandText, out CommandHoaReset command)
        {
            return TryGetCommand(commandText, CommandDefinition, out command);
        }
    }
}
