/*
 * Models the HOU entry, built through TryGetCommand. Any text beginning with HOU is accepted and
 * split by TerminalEntryHelper.PostProcessSearchCommand. The error message and parameters are
 * stored, and the currency output is discarded.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models.Terminal.Commands1GV
{
    public class CommandHou : TerminalCommandBase
    {
        private const string CommandDefinition = "HOU";

        /// <summary>
        /// Filled with the errorMessage output of PostProcessSearchCommand and returned by Command;
        /// null when the instance comes from a constructor.
        /// </summary>
        private string command;

        public override Regex Pattern { get; } = CommandRegularExpressions.CommandHou;

        public CommandHou()
        {
        }

        public CommandHou(string commandText)
            : base(commandText)
        {
        }

        public override string Command
        {
            get { return this.command; }
        }


        public override bool IsReadOnly { get; } = false;

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Not needed here.")]
        public static bool TryGetCommand(string commandText, out CommandHou command)
        {
            // Unlike HOC, no regex is checked. The culture-sensitive StartsWith also accepts text
            // such as HOUX, and a null commandText throws NullReferenceException.
            if (!commandText.StartsWith(CommandDefinition))
            {
                command = null;
                return false;
            }

            TerminalEntryHelper.PostProcessSearchCommand(commandText, CommandDefinition, out var errorMessage, out var postProcessedParameters, out _);

            command = new CommandHou
                          {
                              command = errorMessage,
                              Parameters = postProcessedParameters
                          };

            return true;
        }
    }
}
