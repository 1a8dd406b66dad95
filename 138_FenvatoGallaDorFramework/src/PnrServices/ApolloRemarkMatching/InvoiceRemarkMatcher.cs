/*
 * Finds the booking's invoice remarks whose category and text fit a pattern such as "T-SA-ABC". It
 * returns them keyed by remark number, each rebuilt in the same T- form. The pattern's optional
 * type selects the remark category. Its free text becomes a regex through the base helper. The
 * same three replacements are applied to the pattern before matching and to each result.
 */
namespace Fenvato.GallaDor.Framework.PnrServices.ApolloRemarkMatching
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    using Fenvato.TravelData;

    internal class InvoiceRemarkMatcher : RemarkMatcherBase
    {
        public const string MarkingText = "^T-.*";
        /// <summary>
        /// The type group is optional, so "T-SA-ABC" gives type SA and free text ABC, while "T-ABC"
        /// gives an empty type and free text ABC.
        /// </summary>
        private Regex matchingRegex = new Regex(@"^T-((?<TYPE>(SA|CA|DYO|DS|FA|TK|CR|PF|NP|PT|SF|PH))-)?(?<FREETEXT>.*)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public override Dictionary<int, string> GetMatchingRemarks(string expectedPattern, BookingFile bookingFile)
        {
            if (!string.IsNullOrEmpty(expectedPattern))
            {
                expectedPattern = expectedPattern.Replace("¤", "@").Replace("*27", "'").Replace("*5F", "_");
            }
            else if (expectedPattern == null)
            {
                expectedPattern = string.Empty;
            }

            // A pattern without the T- prefix fails to match, so type and free text are both
            // empty. Empty free text becomes "^.*$", which then accepts every remark of category
            // T.
            Match expectedPatterneMatch = this.matchingRegex.Match(expectedPattern);
            string type = expectedPatterneMatch.Groups["TYPE"].Value;
            var dashType = type;
            if (!string.IsNullOrEmpty(dashType))
            {
                dashType = $"{dashType}-";
            }

            // Replace makes a single pass over the text, so three spaces become two rather than
            // one.
            string freetext = expectedPatterneMatch.Groups["FREETEXT"].Value.Replace("  ", " ").Trim();
            var regex = new Regex(this.CreateRegexForText(freetext), RegexOptions.IgnoreCase | RegexOptions.Compiled);

            var res = new Dictionary<int, string>();
            foreach (var remark in bookingFile.InvoiceRemarks)
            {
                // With an empty type, remarks of category T qualify. Otherwise the category must
                // equal the type, compared ignoring case.
                if (string.IsNullOrEmpty(type) && remark.Category.Equals("T") || type.Equals(remark.Category, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    if (regex.IsMatch(remark.Text.Trim()))
                    {
                        var formatedValue = $"T-{dashType}{remark.Text}";

                        // Check for same Key (remarks number) cannot be added twice
                        if (!res.ContainsKey(remark.Number))
                        {
                            res.Add(remark.Number, formatedValue.Replace("¤", "@").Replace("*27", "'").Replace("*5F", "_"));
                        }
                    }
                }
            }

            return res;
        }
    }
}
