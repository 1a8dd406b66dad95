using System.Linq;
using System.Text.RegularExpressions;

using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Helpers
{
    /// <summary>
    /// Helpers to support terminal entries
    /// </summary>
    public static class TerminalEntryHelper
    {
        /// <summary>
        /// Updates the postal code part so the country code is followed by a dash.
        /// </summary>
        /// <remarks>
        /// HOA512NVB/NY/PC-US-10005
        /// 
        /// HOA512NVB/NY/PC-US10005
        ///              =========
        /// HOA512NVB/NY/PC-US-10005
        ///              ==========
        /// </remarks>
        /// <param name="terminalEntry">Terminal entry of which postal code to update.</param>
        public static string UpdatePostalCode(string terminalEntry)
        {
            // The entry is returned unchanged when no "/PC-US" without a following dash is found.
            var newEntry = terminalEntry;

            if (CommandRegularExpressions.InvalidUsaPostalCodeRegex.IsMatch(terminalEntry))
            {
                // Replaces every match, not only the first; the lookahead leaves the postal digits
                // in place, so "/PC-US10005" becomes "/PC-US-10005".
                newEntry = CommandRegularExpressions.InvalidUsaPostalCodeRegex.Replace(terminalEntry, CommandRegularExpressions.ValidUsaPostalCodePrefix);
            }

            return newEntry;
        }

        /// <summary>
        /// Retrieves command, parameters and optional new currency. Splits the command on two parts: command (st and end) and parameters. Also, command part can be prefixed with segment number. These parts are split by <paramref name="definition"/> string (for HOA command - <value>HOA</value>).
        /// </summary>
        /// <param name="commandText">The command to parse.</param>
        /// <param name="definition">String to split command into two parts: command(start and end) and parameters.</param>
        /// <param name="command">Command's start and end part. Can be modified by <see cref="ReplaceSlashWithDoubleSlashInPropertyIdSection"/>.</param>
        /// <param name="parameters">Command's parameters. Space is trimmed. First slash of <value>//</value>property id command property is removed.</param>
        /// <param name="currency">New currency if present.</param>
        public static void PostProcessSearchCommand(string commandText, string definition, out string command,
            out string parameters, out string currency)
        {
            // The slashes are normalised first, so the split below and the currency match both see
            // the "//" form.
            commandText = ReplaceSlashWithDoubleSlashInPropertyIdSection(commandText);

            // Everything up to and including the first case-insensitive occurrence of definition
            // is treated as the command. If definition is missing, IndexOf returns -1 and the
            // command becomes the first definition.Length - 1 characters.
            command = commandText.Substring(0, commandText.IndexOf(definition,
                System.StringComparison.InvariantCultureIgnoreCase) + definition.Length);
            parameters = UpdatePostalCode(commandText.Remove(0, command.Length).Trim());

            // Only the first currency match is used; for "/$USD" the group holds "USD".
            var cur = CommandRegularExpressions.HoaCommandCurrency.Match(parameters);
            currency = cur.Success ? cur.Groups[CommandRegularExpressions.CurrencyGroup].Value : null;
        }

        /// <summary>
        /// Replaces single slash <value>/</value> with double slash <value>//</value> inside property id command property if it's the only one present to honor Elsavan behavior. If there's a '/AAA', '/CAA', '/$', '/V' or '*R/' commands, these need to be replaces with replacement string first, so they are not replaced and reverted.
        /// </summary>
        /// <remarks>
        /// HOA/BCN/ATLF--> -3 hotels
        /// HOA/BCN//ATLF-> -1 hotels
        /// 
        /// HOA/PAR/EEVD—ei//ATLF -> -1 hotels
        /// HOA/PAR/EEVD—ei/ATLF  -> -3 hotels
        /// 
        /// HOAAPR13-2NT/PARN1     --> 1
        /// HOAAPR13-2NT/PAR1      --> 2
        /// HOAAPR13APR14/PAR1     --> 3
        /// HOAAPR13APR14/PARN1    --> 4
        /// HOAAPR13APR14/PARN2    --> 4
        /// HOAAPR13APR14/PARN2/S* --> 4
        /// 
        /// 1. HOAAPR13-2NT-> a single '-' is used to display stay length.
        /// 
        /// HOAAPR13-2NT/PARN1 to HOAAPR13-2NT/PAR1 
        /// ========           ==== = 
        /// HOAAPR13APR14/PARN1 to HOAAPR13PR14/PAR1
        /// ================== ===== =
        /// HOAAPR13APR14/PARN2 to HOAAPR13APR14/PAR1                             
        /// ================== ======
        /// HOAAPR13APR14/PARN2/S* to HOAAPR13APR14/PAR1/S*
        /// ================== ============== ==========
        /// </remarks>
        /// <param name="commandText">Command text may contain commands (<value>/</value><value>AAA</value>, <value>*R/</value> or <value>/$</value>) that needs to be replaced with replacement string first from command text, so they are not replaced and reverted by replacement logic.</param>
        /// <returns>Command text with replaced correct number of slashes.</returns>
        public static string ReplaceSlashWithDoubleSlashInPropertyIdSection(string commandText)
        {
            // AAA, NTM and currency sections are masked first because "/AAA1", "/NTM1" and "/USD"
            // otherwise look like a four- or five-character property id.
            var aaaRatingMatch = CommandRegularExpressions.HoaCommandAaaRating.Match(commandText);

            if (aaaRatingMatch.Success)
            {
                commandText = CommandRegularExpressions.HoaCommandAaaRating.Replace(commandText, "{AaaRatingSection}");
            }

            var ntmRatingMatch = CommandRegularExpressions.HoaCommandNtmRating.Match(commandText);

            if (ntmRatingMatch.Success)
            {
                commandText = CommandRegularExpressions.HoaCommandNtmRating.Replace(commandText, "{NtmRatingSection}");
            }

            var currencyMatch = CommandRegularExpressions.HoaCommandCurrency.Match(commandText);

            if (currencyMatch.Success)
            {
                commandText = CommandRegularExpressions.HoaCommandCurrency.Replace(commandText, "{CurrencySection}");
            }

            var propertyMatch = CommandRegularExpressions.HoaCommandPropertyId.Match(commandText);
            // Only the first candidate is checked; if it already has "//" nothing changes. If
            // nothing matches, the group value is empty and no change is made.
            if (propertyMatch.Groups[CommandRegularExpressions.SlashGroup].Value == "/")
            {
                // A count of 1 limits the replacement to the first occurrence, for example "/ATLF"
                // becomes "//ATLF".
                commandText = CommandRegularExpressions.HoaCommandPropertyId.Replace(commandText, @"//$1", 1);
            }

            // Restore commands back for other parsers.
            if (aaaRatingMatch.Success)
            {
                // Restored from the first match only; if the pattern occurred more than once,
                // every placeholder gets the first match's text.
                commandText = commandText.Replace("{AaaRatingSection}", aaaRatingMatch.Groups[0].Value);
            }

            if (ntmRatingMatch.Success)
            {
                commandText = commandText.Replace("{NtmRatingSection}", ntmRatingMatch.Groups[0].Value);
            }

            if (currencyMatch.Success)
            {
                commandText = commandText.Replace("{CurrencySection}", currencyMatch.Groups[0].Value);
            }

            return commandText;
        }

        /// <summary>
        /// Checks to see if this is a HOU command.
        /// </summary>
        /// <param name="searchParameters"></param>
        /// <returns></returns>
        public static bool IsHouCommand(this ISearchParameters searchParameters)
        {
            if (searchParameters == null)
            {
                return false;
            }

            // The prefix test is case-sensitive, and a null entry counts as not HOU.
            return searchParameters.SearchType == Domain.SearchTypes.Hotel &&
                   searchParameters.TerminalEntry?.StartsWith("HOU") == true;
        }
    }
}
