/*
 * Turns a filed fare entry starting with *FF into a FiledFareSearch. The exact entries *FF and
 * *FFALL set a flag and return at once. Any other entry is matched by a regular expression that
 * collects fare numbers and passenger numbers, which CustomConverter turns into selections. An
 * entry that ends up with no fare numbers returns only the index.
 */
using System.Text.RegularExpressions;
using Fenvato.CrypticConverter.Search;

namespace Fenvato.CrypticConverter.Elsavan
{
    internal class FiledFareParser
    {
        /// <summary>
        /// Provides <code>FiledFareSearch</code> object with properties set from cryptic entry.
        /// </summary>
        internal FiledFareSearch GetSearchObject(string command)
        {
            FiledFareSearch search = new FiledFareSearch();

            // Exact, case-sensitive comparisons; any other form, lowercase included, goes through
            // the regex.
            if (command == "*FF")
            {
                search.ReturnIndexOnly = true;
            }
            else if (command == "*FFALL")
            {
                search.ReturnAllFares = true;
            }

            if (search.ReturnIndexOnly || search.ReturnAllFares)
            {
                return search;
            }

            // Group 1 repeats once per fare number with its optional dot or dash, and group 5 does
            // the same for passengers after P or /P. For example, *FF1-3/P2 gives group 1 captures
            // 1- and 3, joined below into 1-3, and group 5 capture 2.
            string pattern = @"^\*FF" +
                             @"([0-9]{1,2}[\.-]{0,1}){0,}" + //Any number of fare numbers
                             @"(((/){0,1}P{1}){1}([0-9]{1,2}[\.-]{0,1}){1,}){0,1}$"; //Any number of passenger numbers

            Regex rx = new Regex(pattern, RegexOptions.IgnoreCase);
            Match match = rx.Match(command);

            if (match.Success)
            {
                string fareNumbers = string.Empty;
                foreach (Capture capture in match.Groups[1].Captures)
                {
                    fareNumbers += capture.ToString();
                }

                string passengers = string.Empty;
                foreach (Capture capture in match.Groups[5].Captures)
                {
                    passengers += capture.ToString();
                }

                if (fareNumbers != string.Empty)
                {
                    search.FareNumbers = CustomConverter.ParseNumberSelectionString(fareNumbers);
                }
                if (passengers != string.Empty)
                {
                    search.Passengers = CustomConverter.ParsePassengerSelectionString(passengers);
                }
            }
            else
            {
                throw new UnsupportedCrypticEntryException("CHECK FORMAT", command);
            }

            if (search.FareNumbers.Count == 0)
            {
                search.ReturnIndexOnly = true;
            }

            return search;
        }
    }
}
