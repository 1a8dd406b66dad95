/*
 * Turns a hotel description index display into a list of numbered entries. First the control
 * character becomes '|'. A regex then isolates the text between the first '|' and END OF DISPLAY.
 * A second pass puts a '|' before numbers that share a segment, and the text is split on '|'. Each
 * entry takes its number from its first two characters and its description from the fourth
 * character on. Null is returned when the display doesn't match.
 */
namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    using Domain;
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>
    /// The world span hotel description index parser.
    /// </summary>
    public static class WorldSpanHotelDescriptionIndexParser
    {
        /// <summary>
        /// '.' excludes line breaks, so the display must sit on one line, and at least one
        /// character must follow END OF DISPLAY.
        /// </summary>
        private static readonly Regex RegexHotelDescriptionIndex = new Regex("^\\|{0,1}.+?\\|(?<hdindex>.+)\\|{0,1}END OF DISPLAY.+$");

        /// <summary>
        /// Matches a one or two digit number with a space on each side, which marks an entry
        /// starting inside a segment.
        /// </summary>
        private static readonly Regex MatchSkippedLineBreakRegex = new Regex(" \\d{1,2} ");

        public static System.Collections.Generic.List<HotelDescriptionType> Parse(string hotelDescriptionIndexResponse)
        {
            hotelDescriptionIndexResponse = hotelDescriptionIndexResponse.Replace("\u0011", "|");
            var hotelDescriptionIndexMatch = RegexHotelDescriptionIndex.Match(hotelDescriptionIndexResponse);
            if (hotelDescriptionIndexMatch.Success)
            {
                var total = hotelDescriptionIndexMatch.Groups["hdindex"].Value;

                // Example: "01 POOL 02 SPA" becomes "01 POOL |02 SPA", so the split yields two
                // entries.
                foreach (Match match in MatchSkippedLineBreakRegex.Matches(total))
                {
                    total = total.Replace(match.Value, $" |{match.Value.TrimStart()}");
                }

                // Distinct drops repeated entries, and empty pieces between adjacent separators
                // are removed before parsing.
                return total.Split(new[] { '|' })
                    .Select(el => el.Trim())
                    .Distinct()
                    .Where(x => !string.IsNullOrEmpty(x))
                    .Select(x =>
                    {
                        // The Keyword is the parsed number, so "05 GYM" gives Number 5, Keyword
                        // "5" and Description "GYM".
                        var hotelDescription = Convert.ToInt16(x.Substring(0, 2));
                        var abbreviation = x.Substring(3).Trim();
                        return new HotelDescriptionType()
                        {
                            Number = hotelDescription,
                            Keyword = hotelDescription.ToString(),
                            Description = abbreviation,
                            DisplayName = abbreviation
                        };
                    }).ToList();
            }

            return null;
        }
    }
}
