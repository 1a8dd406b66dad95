/*
 * Represents the read-only *FOP entry, exposed through IGetPaymentInfoCommand; TryGetCommand
 * passes the text and the *FOP definition to the base class.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models.Terminal.Commands1GV
{
    public class CommandStarFOP : TerminalCommandBase, IGetPaymentInfoCommand
    {
        /// <summary>
        /// Returned by Command and passed to the base TryGetCommand as the definition.
        /// </summary>
        private const string CommandDefinition = "*FOP";

        public override Regex Pattern { get; } = CommandRegularExpressions.CommandStarFOP;

        public override bool IsReadOnly { get; } = true;

        public CommandStarFOP()
        {
        }

        public CommandStarFOP(string commandText)
            : base(commandText)
        {
        }

        public override string Command
        {
            get { return CommandDefinition; }
        }

        /// <summary>
        /// A getter-only auto-property with no initializer, so it always returns false for this
        /// entry.
        /// </summary>
        public override bool IsInvokingCommandTemplatesUpdate { get; }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Not needed here.")]
        public static bool TryGetCommand(string commandText, out CommandStarFOP command)
        {
            return TryGetCommand(commandText, CommandDefinition, out command);
        }
    }
}
