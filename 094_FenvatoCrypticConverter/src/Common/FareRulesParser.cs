using System;
using System.Text.RegularExpressions;
using Fenvato.TravelData.Search;

namespace Fenvato.CrypticConverter.Common
{
    /// <summary>
    /// Converts fare rules entries into a <see cref="FareRulesRequest"/>: the host's rules prefix
    /// (FN* on Elsavan, $V on Apollo), the line number of the fare (1 to 3 digits) and optionally,
    /// after a "/", ALL (every rule paragraph), S (the summary rule display) or the rule categories
    /// asked for, as paragraph numbers or category codes separated by ".", ",", "+" or "/" with "-"
    /// for a range (FN*1/16, $V2/5-7, FN*3/ADV.PEN).
    /// </summary>
    internal class FareRulesParser
    {
        private readonly string prefix;

        internal FareRulesParser(string prefix)
        {
            this.prefix = prefix;
        }

        /// <summary>
        /// Gives the request of <paramref name="command"/>; null when the command does not start
        /// with the host's rules prefix. A command with the prefix in another form throws
        /// <see cref="UnsupportedCrypticEntryException"/>.
        /// </summary>
        internal FareRulesRequest GetRequest(string command)
        {
            command = command.Trim().ToUpperInvariant();
            if (!command.StartsWith(this.prefix, StringComparison.Ordinal))
            {
                return null;
            }

            Match match = Regex.Match(command, "^" + Regex.Escape(this.prefix) + @"(?<line>[0-9]{1,3})(/(?<modifier>[0-9A-Z][0-9A-Z.,+/\-]*))?$");
            if (!match.Success)
            {
                throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT", command);
            }

            var request = new FareRulesRequest();
            request.LineNumber = match.Groups["line"].Value;
            string modifier = match.Groups["modifier"].Value;
            if (modifier == "ALL")
            {
                request.AllParagraphRequested = true;
            }
            else if (modifier == "S")
            {
                request.SummaryRuleDisplayRequested = true;
            }
            else
            {
                request.Categories = modifier;
            }

            return request;
        }
    }
}
