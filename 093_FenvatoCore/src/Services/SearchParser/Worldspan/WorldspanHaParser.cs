namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    using System;
    using System.Text.RegularExpressions;
    using Fenvato.Core.Interfaces;

    /// <summary>
    /// The parser for the HA command.
    /// </summary>
    public class WorldspanHaParser : IWorldspanHaParser
    {
        private const string HaParseExceptionMessage = "DATES / NUMBER OF PERSONS REQUIRED WITH HA HN AND H0";

        /// <summary>
        /// The HotelSearchParser for HA commands.
        /// </summary>
        private readonly HotelSearchParser1P searchParser;

        /// <summary>
        /// The regex pattern for recognizing currency change command.
        /// </summary>
        private readonly Regex currencyChangeCommandRegex = new Regex("^HA(?<lineNumber>[0-9]{1,3})?/E-?(?<currency>[A-Z]*)$", RegexOptions.Compiled);

        /// <summary>
        /// The regex pattern for recognizing line select command.
        /// </summary>
        private readonly Regex selectLineCommandRegex = new Regex("^HA(?<lineNumber>[0-9]{1,3})$", RegexOptions.Compiled);

        /// <summary>
        /// The regex pattern for recognizing short search commands.
        /// </summary>
        private readonly Regex shortCommandRegex = new Regex("^HA(?<lineNumber>[0-9]{1,3})(/\\S*)*$", RegexOptions.Compiled);

        /// <summary>
        /// The constructor for WorldspanHaParser.
        /// </summary>
        /// <param name="searchParametersPopulator">The search parameters populator.</param>
        /// <param name="worldspanModifiersMapper">The worldspan modifiers mapper.</param>
        public WorldspanHaParser(ISearchParametersPopulator searchParametersPopulator, IWorldspanModifiersMapper worldspanModifiersMapper)
        {
            searchParser = new HotelSearchParser1P(searchParametersPopulator, worldspanModifiersMapper, null);
        }

        /// <summary>
        /// Checks the if command text is for search and throws exception if not valid.
        /// </summary>
        /// <param name="commandText">The HA command text.</param>
        /// <exception cref="Exceptions.ParseException">Thrown when the command is not processable.</exception>
        public void CheckIfValidForSearch(string commandText)
        {
            // Line select, currency change and short search all need an earlier hotel list, so
            // only a long search may start a new one.
            if (GetPreliminaryHaCommandType(commandText) !=
                HaCommandParsedType.LongSearch)
            {
                throw new Exceptions.ParseException("DISPLAY HOTEL LIST FIRST");
            }
        }

        /// <summary>
        /// Determines the type of HA command based on its text.
        /// </summary>
        /// <returns>The type of HA command.</returns>
        /// <param name="commandText">The HA command text.</param>
        public HaCommandParsedType GetPreliminaryHaCommandType(string commandText)
        {
            // Checked before the short form because "HA12" also matches the short-search pattern;
            // the slash test keeps line select to a bare number.
            if (!commandText.Contains("/") && this.selectLineCommandRegex.Match(commandText).Success)
            {
                return HaCommandParsedType.LineSelect;
            }

            // Must come before the short-search test, since "HA3/EUSD" also fits the short pattern
            // with its slash suffix.
            if (this.currencyChangeCommandRegex.Match(commandText).Success)
            {
                return HaCommandParsedType.CurrencyChange;
            }

            // Anything not matched above, including text that does not start with HA plus a
            // number, falls through to a long search.
            return this.shortCommandRegex.Match(commandText).Success ? HaCommandParsedType.ShortSearch :
                HaCommandParsedType.LongSearch;
        }

        /// <summary>
        /// Parses the search HA command.
        /// </summary>
        /// <returns> The search parameters.</returns>
        /// <param name="commandText">The HA command text.</param>
        public ISearchParameters ParseSearchHaCommand(string commandText)
        {
            var parameters = this.searchParser.ParseCommand(commandText);
            return parameters;
        }

        /// <summary>
        /// Parses the line HA command.
        /// </summary>
        /// <returns> The line number.</returns>
        /// <param name="commandText">The HA command text.</param>
        public int ParseLineHaCommand(string commandText)
        {
            // Call only after GetPreliminaryHaCommandType returned LineSelect; otherwise the group
            // is empty and Convert.ToInt32 throws FormatException.
            return Convert.ToInt32(this.selectLineCommandRegex.Match(commandText).Groups["lineNumber"].Value);
        }

        /// <summary>
        /// Parses the short HA command.
        /// </summary>
        /// <returns>The line number and search parameters tuple.</returns>
        /// <param name="commandText">The HA command text.</param>
        public Tuple<int, ISearchParameters> ParseShortHaCommand(string commandText)
        {
            // Call only for a ShortSearch command; the whole text, line number included, is still
            // handed to the search parser.
            var lineNumber = Convert.ToInt32(this.shortCommandRegex.Match(commandText).Groups["lineNumber"].Value);
            var parameters = this.searchParser.ParseCommand(commandText);
            return new Tuple<int, ISearchParameters>(lineNumber, parameters);
        }

        /// <summary>
        /// Parses the currency change HA command.
        /// </summary>
        /// <param name="commandText">The HA command text.</param>
        /// <returns>Line number and currency pair.</returns>
        public Tuple<int?, string> ParseCurrencyChangeHaCommand(string commandText)
        {
            var match = this.currencyChangeCommandRegex.Match(commandText);
            // The line number is optional, so "HA/EUSD" gives a null line and "HA3/E-USD" gives 3
            // with currency "USD".
            var lineNumber = match.Groups["lineNumber"].Success
                ? Convert.ToInt32(match.Groups["lineNumber"].Value)
                : (int?)null;
            // Currency may be empty, as in "HA/E".
            var currency = match.Groups["currency"].Value;

            return new Tuple<int?, string>(lineNumber, currency);
        }
    }
}
