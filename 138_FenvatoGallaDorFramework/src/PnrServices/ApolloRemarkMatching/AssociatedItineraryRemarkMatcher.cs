/*
 * Finds itinerary remarks tied to a segment whose text matches the free text of an "RMA[...]:"
 * pattern. It returns them keyed by remark number, each rebuilt as "RMA", the segment number, a
 * colon and the remark text. In each value "*27" becomes an apostrophe and "*5F" an underscore.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.ApolloRemarkMatching
{
    internal class AssociatedItineraryRemarkMatcher: RemarkMatcherBase
    {
        private Regex matchingRegex = new Regex(@"^RMA\[.*\]:(?<FREETEXT>.*)$", RegexOptions.IgnoreCase | RegexOptions.Compiled );
        public const string MarkingText = @"^RMA.*";
        public override Dictionary<int, string> GetMatchingRemarks(string expectedPattern, BookingFile bookingFile)
        {
            // Spaces are stripped from the captured free text before it becomes a regex. When the
            // pattern does not fit matchingRegex, the group value is an empty string.
            string freeText = matchingRegex.Match(expectedPattern).Groups["FREETEXT"].Value.Replace(" ", string.Empty);
            Regex regex = new Regex(CreateRegexForText(freeText), RegexOptions.IgnoreCase | RegexOptions.Compiled);

            Dictionary<int, string> matchingRemarks = new Dictionary<int, string>();

            // Remarks with segment number 0 are skipped. For a repeated remark number only the
            // first match is kept, since Add would throw on a duplicate key.
            foreach (BookingFileRemark remark in bookingFile.ItineraryRemarks.Where(r => r.SegmentNumber != 0))
            {
                if (!regex.IsMatch(remark.Text)) continue;
                string value = $"RMA{remark.SegmentNumber}:{remark.Text}";
                if (!matchingRemarks.ContainsKey(remark.Number))
                {
                    matchingRemarks.Add(remark.Number, value
                        .Replace("*27", "'")
                        .Replace("*5F", "_"));
                }
            }

            return matchingRemarks;
        }
    }
}
