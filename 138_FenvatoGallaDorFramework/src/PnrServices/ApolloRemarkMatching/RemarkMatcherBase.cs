/*
 * Base for remark matchers: each subclass does its own matching, and the shared helper turns a
 * pattern's free text into an anchored regex.
 */
namespace Fenvato.GallaDor.Framework.PnrServices.ApolloRemarkMatching
{
    using System.Collections.Generic;

    using Fenvato.TravelData;

    internal abstract class RemarkMatcherBase : IPnrRemarkMatcher
    {
        public abstract Dictionary<int, string> GetMatchingRemarks(string expectedPattern, BookingFile bookingFile);

        /// <summary>
        /// The text is URL-decoded, so + becomes a space, and is then used unescaped, so regex
        /// metacharacters keep their meaning. For example, "\"ABC\"" gives "^ABC$" and ABC gives
        /// "^ABC.*$".
        /// </summary>
        protected string CreateRegexForText(string text)
        {
            string regex = text;
            regex = System.Net.WebUtility.UrlDecode(regex); // free text decoding ! , ; =

            string regexMatch;
            if (regex.StartsWith("\"") && regex.EndsWith("\""))
            {
                regexMatch = "^" + regex.Substring(1, regex.Length - 2) + "$"; // exact match without start or end quotes
            }
            else
            {
                regexMatch = "^" + regex + ".*$"; // wild character match after to beginning
            }

            return regexMatch.Trim();
        }
    }
}
