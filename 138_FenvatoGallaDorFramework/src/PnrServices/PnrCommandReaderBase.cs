/*
 * Helpers shared by command readers: one writes the customer address as a single W line, the other
 * turns free-text patterns into regexes for matching remark text.
 */
using System;
using System.Collections.Generic;
using Fenvato.TravelData;
using Fenvato.GallaDor.Utils.Constants;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Linq;

namespace Fenvato.GallaDor.Framework.PnrServices {
    public abstract class PnrCommandReaderBase {
        public Dictionary<int, string> ReadCustomerAdsress(string starter, string separator, string command, BookingFile bookingFile) {
            var result = new Dictionary<int, string>();
            var name = string.Empty;
            var org = string.Empty;
            var street = string.Empty;
            var opt1 = string.Empty;
            var opt2 = string.Empty;
            var opt3 = string.Empty;
            var zip = string.Empty;
            if (bookingFile != null && bookingFile.CustomerAddress != null) {
                name = bookingFile.CustomerAddress.Name ?? string.Empty;
                org = bookingFile.CustomerAddress.CityAndCountry ?? string.Empty;
                street = bookingFile.CustomerAddress.Street ?? string.Empty;
                opt1 = bookingFile.CustomerAddress.OptionalLine1 ?? string.Empty;
                opt2 = bookingFile.CustomerAddress.OptionalLine2 ?? string.Empty;
                opt3 = bookingFile.CustomerAddress.OptionalLine3 ?? string.Empty;
                zip = bookingFile.CustomerAddress.PostalCode ?? string.Empty;
            }
            result.Add(0, "W" + starter + name + separator + org + separator + street + separator +
                               (string.IsNullOrEmpty(opt1) ? string.Empty : opt1 + separator) +
                               (string.IsNullOrEmpty(opt2) ? string.Empty : opt2 + separator) +
                               opt3 + "Z/" + zip);
            return result;
        }

        /// <summary>
        /// Without variables the text is just escaped and unanchored, so it matches anywhere. With
        /// variables it is split on each one, and the pieces are escaped, joined by ".*" and
        /// anchored at the start: "AB", a variable, then "CD" gives "^AB.*CD".
        /// </summary>
        protected string CreateRegexForText(string text) {
            var count = Fenvato.GallaDor.Utils.Constants.Constants.PnrAssistVariableRegx.Matches(text);
            if (count.Count == 0) {
                return Regex.Escape(text);
            }
            var varNames = count.Cast<Match>()
                .Select(m => m.Value.ToString(CultureInfo.InvariantCulture))
                .ToArray();
            var partsOfFreeText = text.Split(varNames, StringSplitOptions.None);
            var partsAsRegex = partsOfFreeText.Select(Regex.Escape);
            var partsOfRegexDelimeteredByWildCards = partsAsRegex.Aggregate((prev, next) => prev + ".*" + next);
            return string.Format("^{0}", partsOfRegexDelimeteredByWildCards);
        }
    }
}
