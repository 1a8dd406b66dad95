/*
 * Represents the read-only *FP payment-information command, recognized by prefix and valid only as
 * the exact text, in any letter case.
 */
using System.Text.RegularExpressions;

using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Models.Terminal.Commands1P
{
    /// <inheritdoc cref="IGetPaymentInfoCommand" />
    public class CommandStarFP : TerminalCommandBase, IGetPaymentInfoCommand
    {
        #region Construction

        private const string CommandDefinition = "*FP";

        public CommandStarFP()
        {
        }

        public CommandStarFP(string commandText)
            : base(commandText)
        {
        }
        #endregion Construction

        #region Properties
        /// <inheritdoc />
        public override string Command => CommandDefinition;

        /// <inheritdoc />
        public override Regex Pattern { get; } = new Regex(@"^\*FP$" , RegexOptions.IgnoreCase);

        /// <inheritdoc />
        public override bool IsReadOnly { get; } = true;

        /// <summary>
        /// Never assigned, so false, overriding the base default of true: running *FP requests no
        /// template update.
        /// </summary>
        public override bool IsInvokingCommandTemplatesUpdate { get; }
        #endregion Properties

        #region Methods
        /// <inheritdoc />
        public static bool TryGetCommand(string commandText, out CommandStarFP command)
        {
            // Succeeds for any text starting with "*FP", e.g. "*FPX" gives Parameters "X" and a
            // command whose IsValid is false.
            return TryGetCommand(commandText, CommandDefinition, out command);
        }
        #endregion Methods
    }
}
