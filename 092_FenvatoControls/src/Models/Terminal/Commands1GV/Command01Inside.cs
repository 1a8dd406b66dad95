/*
 * Models the 01INSIDE booking terminal command. It can be built empty, holding just the command
 * word, or parsed from entered text: the matched start becomes Command and the trimmed rest
 * becomes Parameters. InsideCommandParser decides validity. The room count and rate line number
 * are read from groups 1 and 2 of Pattern, matched against CommandText each time they are asked
 * for. Changing Parameters raises PropertyChanged for both Parameters and CommandText.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Fenvato.Controls.Models.Annotations;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Controls.Models.Terminal.Parsers;
using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models.Terminal.Commands1GV
{
	public class Command01Inside : TerminalCommandBase, IBookingTerminalCommand, INotifyPropertyChanged
    {
        private const string CommandDefinition = "01INSIDE";
        private string command;
        private string parameters;

        public override Regex Pattern { get; } = CommandRegularExpressions.Command01Inside;

        public override bool AllowPrefix { get; } = true;

        public Command01Inside()
        {
            command = CommandDefinition;
        }

        /// <summary>
        /// If the start pattern does not match, both command and parameters stay null.
        /// </summary>
        public Command01Inside(string commandText)
        {
            var match = CommandRegularExpressions.Command01InsideStart.Match(commandText);
            if (match.Success)
            {
                // Group 0 is the whole start match, so exactly that many characters are cut from
                // the front. For example, if the start matched the first 8 characters of a
                // 12-character text, the last 4, trimmed, become Parameters.
                command = match.Groups[0].Value;
                Parameters = commandText.Remove(0, command.Length).Trim();
            }
        }

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        public override string Parameters
        {
            get => parameters;
            set
            {
                if (value == parameters)
                {
                    return;
                }
                parameters = value;
                // CommandText is announced too, so bindings on the full text refresh with the
                // parameters.
                OnPropertyChanged(nameof(Parameters));
                OnPropertyChanged(nameof(CommandText));
            }
        }

        public override string Command => this.command;

        public override bool IsValid => InsideCommandParser.IsInsideCommandValid(this.CommandText);

        /// <summary>
        /// It has no initializer and no assignment, so it is always false.
        /// </summary>
        public override bool IsReadOnly { get; }

		public override bool IsInvokingCommandTemplatesUpdate => false;

	    /// <summary>
	    /// Asks the parser's update pattern whether the current text needs substitution while it is
	    /// being typed.
	    /// </summary>
	    public override bool RequireTextSubstitutionOnFly => InsideCommandParser.UpdateTerminalCommandPattern.IsMatch(CommandText);
		

        public override bool RequireTravelerInformationDisplay => true;

		public bool IsProviderAccessible => true;

		/// <summary>
		/// Null when the command is invalid or group 2 did not capture; otherwise the captured
		/// digits, parsed.
		/// </summary>
		public int? RateLineNumber
        {
            get
            {
                if (!this.IsValid)
                {
                    return null;
                }

                var commandMatch = this.Pattern.Match(this.CommandText);
                var lineMatch = commandMatch.Groups[2];
                if (!lineMatch.Success)
                {
                    return null;
                }

                return int.Parse(lineMatch.Value);
            }
        }

        /// <summary>
        /// Returns 0, not null, when the command is invalid or group 1 did not capture.
        /// </summary>
        public int RoomsNumber
        {
            get
            {
                if (!this.IsValid)
                {
                    return 0;
                }

                var commandMatch = this.Pattern.Match(this.CommandText);
                var roomMatch = commandMatch.Groups[1];
                if (!roomMatch.Success)
                {
                    return 0;
                }

                return int.Parse(roomMatch.Value);
            }
        }
		

        /// <summary>
        /// Only the start pattern is checked here; full validity is left to IsValid.
        /// </summary>
        public static bool TryGetCommand(string commandText, out Command01Inside command)
        {
            if (CommandRegularExpressions.Command01InsideStart.IsMatch(commandText))
            {
                command = new Command01Inside(commandText);
                return true;
            }

            command = null;
            return false;
        }

		[NotifyPropertyChangedInvocator]
		public virtual void OnPropertyChanged(string propertyName)
		{
			var handler = this.PropertyChanged;
			handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
