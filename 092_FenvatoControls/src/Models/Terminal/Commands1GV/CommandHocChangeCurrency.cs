/*
 * Models the HOC*R/ entry for changing the currency of an HOC result. Command is always that fixed
 * definition and IsReadOnly is true. Template updates are not invoked, and parsing is left to the
 * base TryGetCommand with the definition.
 */
using System.Text.RegularExpressions;

using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models.Terminal.Commands1GV
{
	public class CommandHocChangeCurrency : TerminalCommandBase
	{
		private const string CommandDefinition = "HOC*R/";
		public override Regex Pattern { get; } = CommandRegularExpressions.CommandHocChangeCurrency;

		public override bool IsReadOnly { get; } = true;

		public CommandHocChangeCurrency()
		{ }

		public CommandHocChangeCurrency(string commandText) : base(commandText)
		{
		}

		public override string Command => CommandDefinition;

		public override bool IsInvokingCommandTemplatesUpdate => false;

		public static bool TryGetCommand(string commandText, out CommandHocChangeCurrency command)
		{
			return TryGetCommand(commandText, CommandDefinition, out command);
		}
	}
}
