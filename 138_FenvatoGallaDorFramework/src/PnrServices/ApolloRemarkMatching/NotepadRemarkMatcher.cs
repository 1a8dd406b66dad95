/*
 * Splits a notepad pattern into tag, type and free text with the shared notepad regex. It then
 * returns the booking remarks whose category fits the type and whose text matches the free text.
 * Each is keyed by remark number and rebuilt as "¤:5" plus tag, type and remark text.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Fenvato.GallaDor.Utils.Constants;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.ApolloRemarkMatching
{
    internal class NotepadRemarkMatcher : RemarkMatcherBase
    {
        public const string MarkingText = @"^¤:5.*";
        public override Dictionary<int, string> GetMatchingRemarks(string expectedPattern, BookingFile bookingFile)
        {
            Match match = Fenvato.GallaDor.Utils.Constants.Constants.ApoloNotepadRegex.Match(expectedPattern);
            string tag = match.Groups["TAG"].Value;
            string tagWithSeparatorAppended = tag;
            // Only tag "H" gets "¤" appended; any other tag, or no tag, is used unchanged.
            if (!string.IsNullOrEmpty(tag) && tag.Equals("H"))
            {
                tagWithSeparatorAppended += "¤";
            }

            string remarkType = match.Groups["TYPE"].Value;
            // Slashes are removed to get the category, so type "/X" gives category "X", then "@X".
            // The rebuilt value still uses the type with its slash.
            string remarkTypeCategory = remarkType.Replace("/", string.Empty);
            //Intentionally put in this way because this is not under remark category in Smartpoint BFP.
            if (remarkTypeCategory == "X") remarkTypeCategory = "@X";
            // Each pair of spaces is collapsed to one and the ends are trimmed before the text
            // becomes a regex.
            string freeText = match.Groups["FREETEXT"].Value.Replace("  ", " ").Trim();
            Regex regex = new Regex(CreateRegexForText(freeText), RegexOptions.IgnoreCase | RegexOptions.Compiled);

            Dictionary<int, string> matchingRemarks = new Dictionary<int, string>();

            foreach (BookingFileRemark remark in bookingFile.Remarks)
            {
                // Since && binds tighter than ||, a remark qualifies when both categories are
                // empty or when the categories are equal ignoring case.
                if (string.IsNullOrEmpty(remarkTypeCategory) && string.IsNullOrEmpty(remark.Category) || remarkTypeCategory.Equals(remark.Category, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (!regex.IsMatch(remark.Text)) continue;
                    // For example, tag "H", type "/X" and text "ABC" give "¤:5H¤/XABC".
                    string value = $"¤:5{tagWithSeparatorAppended}{remarkType}{remark.Text}";
                    if (!matchingRemarks.ContainsKey(remark.Number))
                    {
                        matchingRemarks.Add(remark.Number, value
                            .Replace("*27", "'")
                            .Replace("*5F", "_"));
                    }
                }
            }

            return matchingRemarks;
        }
    }
}
