using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices
{
    /// <summary>
    /// Base class for remark matchers. It turns a remark template into a regex.
    /// </summary>
    internal abstract class RemarkMatcherBase : IPnrRemarkMatcher
    {
        public abstract Dictionary<int, string> GetMatchingRemarks(string expectedPattern, BookingFile bookingFile);


        /// <summary>
        /// Each variable found in the template becomes ".*" and the literal text around it is
        /// escaped. The pattern is anchored only at the start, so any trailing text still matches.
        /// For example "A{x}B" gives "^A.*B".
        /// </summary>
        protected string CreateRegexForText(string text)
        {
            var variables = Fenvato.GallaDor.Utils.Constants.Constants.PnrAssistVariableRegx.Matches(text);
            var variableSubstrings = variables.Cast<Match>().Select(m => m.Value.ToString(System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            // If the template contains no variables, the whole text is the only part,
            // so the result is the anchored, escaped template.
            var parts = (variableSubstrings.Length == 0 ? new[] { text } : text.Split(variableSubstrings, System.StringSplitOptions.None))
                .Select(Regex.Escape);

            return "^" + parts.Aggregate((prev, next) => prev + ".*" + next);
        }
    }
}
