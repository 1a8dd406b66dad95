/*
 * Reads a filed-fare entry. Bare *LF asks for the index only, *LF followed by one or two digits
 * asks for that fare number, and any other form is rejected.
 */
#pragma warning disable 1591

namespace Fenvato.CrypticConverter.Apollo
{
	using System;
	using System.Text.RegularExpressions;
	using Fenvato.CrypticConverter.Search;

    /// <summary>
    /// Filed fares parser
    /// </summary>
    internal class FiledFareParser
    {
        /// <summary>
        /// gets the filed fare search object
        /// </summary>
        /// <param name="command">string</param>
        /// <returns>FiledFareSearch</returns>
        internal FiledFareSearch GetSearchObject(string command)
        {
            var search = new FiledFareSearch();
            // The comparison ignores case, so *lf is accepted too.
            if (command.Equals("*LF", StringComparison.OrdinalIgnoreCase))
            {
                search.ReturnIndexOnly = true;
                return search;
            }

            // Anchored at both ends, so "*LF12" adds 12 to FareNumbers, while "*LF123" or any
            // trailing text throws.
            const string PATTERN = @"^\*LF([0-9]{1,2})$";
            var regex = new Regex(PATTERN, RegexOptions.IgnoreCase);
            Match match = regex.Match(command);

            if (match.Success)
            {
                int result = Convert.ToInt32(match.Groups[1].ToString());
                search.FareNumbers.Add(result);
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
