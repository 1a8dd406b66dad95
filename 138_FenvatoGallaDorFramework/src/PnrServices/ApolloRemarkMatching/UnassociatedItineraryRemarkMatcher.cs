/*
 * Finds itinerary remarks that have no segment number and whose text fits the free text after
 * "RMU:" in the pattern. It returns them keyed by remark number, each rebuilt in the RMU: form.
 */
namespace Fenvato.GallaDor.Framework.PnrServices.ApolloRemarkMatching
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Fenvato.TravelData;

    internal class UnassociatedItineraryRemarkMatcher : RemarkMatcherBase
    {
        public const string MarkingText = "^RMU:.*";
        private Regex matchingRegex = new Regex(@"^RMU:(?<FREETEXT>.*)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public override Dictionary<int, string> GetMatchingRemarks(string expectedPattern, BookingFile bookingFile)
        {
            // A pattern without the RMU: prefix gives empty free text, which becomes "^.*$" and
            // matches every unassociated remark.
            string freetext = this.matchingRegex.Match(expectedPattern).Groups["FREETEXT"].Value;
            var regex = new Regex(this.CreateRegexForText(freetext), RegexOptions.IgnoreCase | RegexOptions.Compiled);

            var res = new Dictionary<int, string>();
            // A segment number equal to default(int), zero, marks a remark as not tied to a
            // segment.
            foreach (var remark in bookingFile.ItineraryRemarks.Where(r => r.SegmentNumber == default(int)))
            {
                // The remark text is not trimmed here, so leading spaces count against the
                // anchored regex.
                if (regex.IsMatch(remark.Text))
                {
                    var formatedValue = $"RMU:{remark.Text}";

                    // Check for same Key (remarks number) cannot be added twice
                    if (!res.ContainsKey(remark.Number))
                    {
                        // Only two replacements are applied, and only to the result, never to the
                        // pattern.
                        res.Add(remark.Number, formatedValue.Replace("*27", "'").Replace("*5F", "_"));
                    }
                }
            }

            return res;
        }
    }
}
