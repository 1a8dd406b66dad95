/*
 * Models the HOC search entry, built through TryGetCommand. The text must match the
 * CommandHocSearch pattern. TerminalEntryHelper.PostProcessSearchCommand then splits it into an
 * error message, post-processed parameters and a currency, and all three are stored on a new
 * instance.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models.Terminal.Commands1GV
{
    [SuppressMessage("Microsoft.Design", "CA1010:Generic interface should also be implemented", Justification = "Not needed here.")]
    public class CommandHocSearch : TerminalCommandBase
    {
        private const string CommandDefinition = "HOC";
        /// <summary>
        /// Set only by TryGetCommand, to the errorMessage output of PostProcessSearchCommand, and
        /// returned by Command; instances made with either constructor leave it null.
        /// </summary>
        private string command;

        public override Regex Pattern { get; } = CommandRegularExpressions.CommandHocSearch;

        public CommandHocSearch()
        {
        }

        public CommandHocSearch(string commandText)
            : base(commandText)
        {
        }

        public override string Command
        {
            get { return this.command; }
        }

        public string Currency { get; private set; }

        public override bool IsReadOnly { get; } = false;

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Not needed here.")]
        public static bool TryGetCommand(string commandText, out CommandHocSearch command)
        {
            // A null commandText makes Regex.Match throw ArgumentNullException. Text that does not
            // match returns false with a null command and is never post-processed.
            if (!CommandRegularExpressions.CommandHocSearch.Match(commandText).Success)
            {
                command = null;
                return false;
            }

            TerminalEntryHelper.PostProcessSearchCommand(commandText, CommandDefinition, out var errorMessage, out var postProcessedParameters, out var currency);

            command = new CommandHocSearch
                          {
                              command = errorMessage,
                              Parameters = postProcessedParameters,
                              Currency = currency
                          };

            return true;
        }
    }
}
