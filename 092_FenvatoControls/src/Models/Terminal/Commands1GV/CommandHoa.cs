/*
 * Models the HOA hotel search command. TryGetCommand rejects reset entries and anything outside
 * the supported search pattern. It then has TerminalEntryHelper post-process the text into command
 * text, parameters and currency, and reads an optional segment number from the named "segment"
 * group. FromBasicParameters works the other way: it assembles an HOA entry from dates, a code, an
 * adult count, rate codes and rate categories. The upper-cased result goes back through
 * TryGetCommand, so the same parsing rules apply.
 */
namespace Fenvato.Controls.Models.Terminal.Commands1GV
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Text.RegularExpressions;

	using Fenvato.Core.Domain;
	using Fenvato.Core.Helpers;

	public class CommandHoa : TerminalCommandBase
    {
        private const string CommandDefinition = "HOA";
        private string command;

        public override Regex Pattern { get; } = CommandRegularExpressions.CommandHoa;

        public CommandHoa()
        { }

        public CommandHoa(string commandText) : base(commandText)
        {
        }

        public override string Command => this.command;

        public string Currency { get; private set; }

        public int? SegmentNumber { get; private set; }

        /// <summary>
        /// Never assigned, so always false.
        /// </summary>
        public override bool IsReadOnly { get; }

	    public static bool TryGetCommand(string commandText, out CommandHoa command)
        {
            // The reset form is checked first, so text matching both patterns is never treated as
            // a search.
            Match resetMatch = CommandRegularExpressions.CommandHoaReset.Match(commandText);
            if (resetMatch.Success)
            {
                command = null;
                return false;
            }

            Match supportedSearchMatch = CommandRegularExpressions.SupportedHoaSearchCommand.Match(commandText);
            if (!supportedSearchMatch.Success)
            {
                command = null;
                return false;
            }

            // post process
            string postProcessedCommandText;
            string postProcessedParameters;
            string currency;
            TerminalEntryHelper.PostProcessSearchCommand(
                commandText,
                CommandDefinition,
                out postProcessedCommandText,
                out postProcessedParameters,
                out currency);

            // The private command field is set only through this initializer.
            command = new CommandHoa
                      {
                          command = postProcessedCommandText,
                          Parameters = postProcessedParameters,
                          Currency = currency,
                          SegmentNumber = GetSegmentNumber(supportedSearchMatch.Groups["segment"])
                      };

            return true;
        }

        /// <summary>
        /// Null when the group did not capture or when its text is not a valid int.
        /// </summary>
        private static int? GetSegmentNumber(Group segmentMatch)
        {
            if (segmentMatch.Success)
            {
                int segmentNumber;
                if (int.TryParse(segmentMatch.Value, out segmentNumber))
                {
                    return segmentNumber;
                }
            }

            return null;
        }

        public static CommandHoa FromBasicParameters(
            DateTime checkinDate,
            DateTime checkoutDate,
            string code,
            string terminalEntry,
            int numberOfAdults = 1,
            List<string> rateCodes = null,
            List<string> rateCategories = null)
        {
            string commandText = $"{CommandDefinition}{checkinDate.ToSmartpointDateString()}-{checkoutDate.ToSmartpointDateString()}{code}";
            StringBuilder commandBuilder = new StringBuilder(commandText);
            // An adult count of 1 or less adds nothing; for example, 3 appends "/3".
            if (numberOfAdults > 1)
            {
                commandBuilder.Append($"/{numberOfAdults}");
            }

            // Keeps only rate codes that already appear in the terminal entry after "@", "¤" or
            // "+".
            List<string> onlyHoaRateCodes = rateCodes?.Where(rateCode => terminalEntry.Contains($"@{rateCode}") || terminalEntry.Contains($"¤{rateCode}") || terminalEntry.Contains($"+{rateCode}")).ToList();
            onlyHoaRateCodes?.ForEach(rc =>
                                      {
                                          // The first code gets "@" and later ones "+", so kept
                                          // codes AB and CD give "@AB+CD". The choice compares
                                          // values, so a later duplicate of the first code also
                                          // gets "@".
                                          commandBuilder.Append(rc != onlyHoaRateCodes.First() ? "+" : "@");
                                          commandBuilder.Append($"{rc}");
                                      });

            // A null category list is treated as empty, which adds no "/C-" part.
            List<string> categories = OtherRatesService.GetOtherRateThreeLetterCodes(rateCategories ?? new List<string>()).ToList();
            categories.ForEach(rc =>
                               {
                                   // The first category is introduced by "/C-" and the rest are
                                   // joined with "+".
                                   commandBuilder.Append(rc != categories.First() ? "+" : "/C-");
                                   commandBuilder.Append($"{rc}");
                               });

            // Parsing again through TryGetCommand yields post-processed text and parameters. Built
            // text that does not parse makes the method throw ArgumentException.
            if (CommandHoa.TryGetCommand(commandBuilder.ToString().ToUpper(), out var hoaCommand))
            {
                return hoaCommand;
            }

            throw new ArgumentException("Parameters could not be converted into command");
        }
    }
}
