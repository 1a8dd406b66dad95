/*
 * Models the HOA*R/ entry for changing the currency of an HOA result. Command is always the fixed
 * definition and IsReadOnly is true. It does not invoke command template updates, and parsing is
 * left to the base TryGetCommand with that definition.
 */
using System.Text.RegularExpressions;

using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models.Terminal.Commands1GV
{
	public class CommandHoaChangeCurrency : TerminalCommandBase
	{
		private const string CommandDefinition = "HOA*R/";
		public override Regex Pattern { get; } = CommandRegularExpressions.CommandHoaChangeCurrency;

		public override bool IsReadOnly { get; } = true;

		public CommandHoaChangeCurrency()
		{ }

		public CommandHoaChangeCurrency(string commandText) : base(commandText)
		{
		}

		public override string Command => CommandDefinition;

		public override bool IsInvokingCommandTemplatesUpdate => false;

		public static bool TryGetCommand(string commandText, out CommandHoaChangeCurrency command)
		{
			return TryGetCommand(commandText, CommandDefinition, out command);
		}
	}
}
