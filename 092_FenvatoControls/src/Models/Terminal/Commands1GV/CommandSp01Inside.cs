/*
 * Models the SP01INSIDE booking command, the 01INSIDE form with an SP prefix. Parsed instances
 * take their command word from the start pattern and the trimmed rest as Parameters. Init then
 * reads the rate line number, and whether PNR payment is used, from named groups of Pattern.
 * From01InsideCommandText turns a plain 01INSIDE entry into this form when the entry holds nothing
 * beyond the 01INSIDE match and an optional "/G-" payment part.
 */
namespace Fenvato.Controls.Models.Terminal.Commands1GV
{
	using System;
	using System.Text.RegularExpressions;

	using Fenvato.Controls.Models.Terminal.AbstractCommands;
	using Fenvato.Core.Helpers;

	public class CommandSp01Inside : TerminalCommandBase, IBookingTerminalCommand
    {
		public const string Prefix = "SP";

		private const string CommandDefinition = "SP01INSIDE";
        private string command;

        public override Regex Pattern { get; } = CommandRegularExpressions.CommandSp01Inside;

        public override bool IsReadOnly { get; } = true;

        public CommandSp01Inside()
        {
            command = CommandDefinition;
        }

        public CommandSp01Inside(string commandText)
        {
            var match = CommandRegularExpressions.CommandSp01InsideStart.Match(commandText);
            if (match.Success)
            {
                command = match.Groups[0].Value;
                Parameters = commandText.Remove(0, command.Length).Trim();
            }
        }

        public override string Command => command;

	    public override bool IsInvokingCommandTemplatesUpdate => false;

	    public override bool RequireTravelerInformationDisplay => true;

		public int? RateLineNumber { get; private set; }

        public bool UsePnrPayment { get; private set; }

        public bool IsProviderAccessible => true;

	    public IBookingTerminalCommand Command01InsideCmd { get; set; }

		public static bool TryGetCommand(string commandText, out CommandSp01Inside command)
        {
            if (CommandRegularExpressions.CommandSp01InsideStart.IsMatch(commandText))
            {
                command = new CommandSp01Inside(commandText);
                // Init runs after construction so that RateLineNumber and UsePnrPayment are
                // filled. Instances made by the constructors alone leave them at null and false.
                command.Init();
                return true;
            }

            command = null;
            return false;
        }

        public static CommandSp01Inside From01InsideCommandText(string commandText)
        {
            var match = CommandRegularExpressions.Command01Inside.Match(commandText);
            if (match.Success)
            {
                var paymentRegex = new Regex(
                    "/G-(DPST|PAY)?CC",
                    RegexOptions.Compiled);
                var paymentMatch = paymentRegex.Match(commandText);
                // Both removals take only the first occurrence, and the payment match itself was
                // taken on the untouched text.
                commandText = CommandRegularExpressions.Command01Inside.Replace(commandText, string.Empty, 1);
                commandText = paymentRegex.Replace(commandText, string.Empty, 1);
                // Any leftover text means the entry holds more than this form carries, and null is
                // returned.
                if (string.IsNullOrWhiteSpace(commandText))
                {
                    // Example: if the text is just the 01INSIDE match followed by "/G-PAYCC", both
                    // parts are removed and nothing remains, so the new text is "SP" + match +
                    // "/G-PAYCC". With no payment part, its empty value adds nothing.
                    var useCardGuard = new CommandSp01Inside($"{Prefix}{match.Value}{paymentMatch.Value}");
	                useCardGuard.Init();
	                return useCardGuard;
                }
            }
            return null;
        }

        private void Init()
        {
            // Invalid text leaves both properties at their defaults, null and false.
            if (!IsValid)
            {
                return;
            }

            var commandMatch = Pattern.Match(CommandText);
            var lineMatch = commandMatch.Groups["line"];
            if (lineMatch.Success)
            {
                // Group "line" holds the rate line; when it is absent, RateLineNumber stays null.
                RateLineNumber = int.Parse(lineMatch.Value);
            }

            var pnrPaymentMatch = commandMatch.Groups["pnrPayment"];
            UsePnrPayment = pnrPaymentMatch.Success;
        }
    }
}
