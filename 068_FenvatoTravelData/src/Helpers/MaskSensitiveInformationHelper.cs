/*
 * Masks payment data inside request text before it is shown. One regex finds card numbers after
 * known payment prefixes, optionally followed by an expiry date, a CVV and an approval code. Each
 * hit is rebuilt with the card number masked except its last four digits and the other values
 * fully replaced by 'X'. A second regex finds CVVs after CVV tags and drops their digits. Both
 * patterns are built once from the prefix lists when the type is first used, and MaskRequest
 * applies masking before removal.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Fenvato.TravelData.Helpers
{
    internal static class MaskSensitiveInformationHelper
    {
        /// <summary>
        /// Entries are joined into a regex alternation, so they are regex fragments rather than
        /// literal text: "F\\." escapes the dot and "(/G-[\\w]{2,3})" is a group.
        /// </summary>
        private static readonly List<string> PaymentPrefixes = new List<string> { "CC", "CC/", "CC#", "CD/", "CK/", "DEP", "DS", "TP", "FAX", "FEX", "EMD", "TRV/", "F\\.", "/F", "JV"
        , "/G-CC", "(/G-[\\w]{2,3})", "/G-", "<Acct>", "<FOP>", "ENETT VAN: ", "<ID>GT</ID><Contents>", "<ID>DP</ID><Contents>", "<ID>PA</ID><Contents>", "<ID>AV</ID><Contents>", "Number=\"" };
        private static readonly List<string> CvvPrefixes = new List<string> { "<ID>CV</ID><Contents>", "CVV=\"" };

        private static readonly List<string> ExpeditionDatePrefixes = new List<string> { "\\*D", "EXP", "EXP:", "N", "P", "/D", "#D", "<ExpDt>" };
        private static readonly List<string> CvvCodes = new List<string> { "/CS-", "/S", "#S", "ID" };
        private static readonly List<string> ApprovalCodes = new List<string> { "\\*Z", "/", "APVL:" };

        /// <summary>
        /// The twelve placeholders receive the arguments passed to AppendFormat in
        /// MaskSensitiveInformationRequest, in the same order.
        /// </summary>
        private const string creditCardStringFormat = "{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}";
        private const string cvvStringFormat = "{0}{1}{2}{3}{4}{5}";
        private const char maskingValue = 'X';

        /// <summary>
        /// Static fields initialise in declaration order, so the prefix lists must stay above these
        /// two regexes, or string.Join would receive null lists. IgnoreCase also lets [A-Z] and the
        /// prefixes match lowercase text.
        /// </summary>
        private static readonly Regex MaskSensitiveInformationRegex = new Regex(BuildRegexPatternForMasking(), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex RemoveSensitiveInformationRegex = new Regex(BuildRegexPatternForRemoval(), RegexOptions.IgnoreCase | RegexOptions.Compiled);

        internal static string MaskRequest(string request)
        {
            // A null request gives an empty builder, so the method then returns an empty string.
            var requestString = new StringBuilder(request);
            try
            {
                if (RequestNeedsToBeMasked(requestString))
                {
                    requestString = MaskSensitiveInformationRequest(requestString);
                }

                if (RequestNeedsSensitiveDataRemoval(requestString))
                {
                    requestString = RemoveSensitiveInformationFromRequest(requestString);
                }
            }
            catch
            {
                //In case something goes wrong we should not throw any exception, the data will be masked in the request builder, returning the original request
            }
            return requestString.ToString();
        }        

        /// <summary>
        /// Keeps the first character and the last four digits; for example "4111111111111111"
        /// becomes "4XXXXXXXXXXX1111". The input needs at least one character for Substring.
        /// </summary>
        internal static string GetMaskedCreditCardNumber(String creditCardNumber)
        {
            return creditCardNumber.Substring(0, 1) + MaskCreditCardNumber(creditCardNumber).Remove(0, 1);
        }

        #region Private methods

        private static string BuildRegexPatternForMasking()
        {
            // The card number is either 4 to 18 digits or 4 to 14 '*' or 'X' characters followed
            // by four digits, so already masked numbers also match. The expiry prefix and the date
            // such as "12/25", "12-25" or "1225" sit in one optional group.
            string creditCardPattern = "(?<prefix>(" + string.Join("|", PaymentPrefixes) + "))([\\s]+)?"
                                         + "(?<vendorCode>[A-Z]{2,3})?"
                                         + "(?<cardNumber>([\\d]{4,18})|([\\*X]{4,14}[\\d]{4}))([\\s]+)?"
                                        + "((?<ExpeditionDatePrefix>(" + string.Join("|", ExpeditionDatePrefixes) + "))?([\\s]+)?"
                                         + "(?<ExpeditionDate>([\\d]{2}(-|/)?[\\d]{2})))?([\\s]+)?"
                                        + "(?<cvvPrefix>(" + string.Join("|", CvvCodes) + "))?([\\s]+)?"
                                            + "(?<CVV>[\\d]{3,4})?([\\s]+)?"
                                        + "(?<approvalCodePrefix>(" + string.Join("|", ApprovalCodes) + "))?([\\s]+)?"
                                            + "(?<approvalCode>[\\d]{4,8})?";
            return creditCardPattern;
        }

        private static string BuildRegexPatternForRemoval()
        {
            string cvvPattern = "(?<cvvPrefix>(" + string.Join("|", CvvPrefixes) + "))([\\s]+)?(?<CVV>[\\d]{3,4})";
            return cvvPattern;
        }

        private static bool RequestNeedsToBeMasked(StringBuilder request)
        {
            return MaskSensitiveInformationRegex.IsMatch(request.ToString());
        }

        private static bool RequestNeedsSensitiveDataRemoval(StringBuilder request)
        {
            return RemoveSensitiveInformationRegex.IsMatch(request.ToString());
        }

        /// <summary>
        /// The builder passed in is changed in place. Matches come from a snapshot string taken
        /// before any replacement, and StringBuilder.Replace changes every occurrence of a match's
        /// text, not just the matched position.
        /// </summary>
        private static StringBuilder MaskSensitiveInformationRequest(StringBuilder request)
        {
            var result = request;
            var builderAuxiliar = new StringBuilder();
            var matchResults = MaskSensitiveInformationRegex.Matches(request.ToString());
            foreach (Match match in matchResults)
            {
                builderAuxiliar.Clear();
                builderAuxiliar.AppendFormat(creditCardStringFormat, match.GetGroupContent("beforeCreditCard"),
                    match.GetGroupContent("prefix"),
                    match.GetGroupContent("vendorCode"),
                    MaskCreditCardNumber(match.GetGroupContent("cardNumber")),
                    match.GetGroupContent("ExpeditionDatePrefix"),
                    MaskValue(match.GetGroupContent("ExpeditionDate")),
                    match.GetGroupContent("cvvPrefix"),
                    MaskValue(match.GetGroupContent("CVV")),
                    match.GetGroupContent("approvalCodePrefix"),
                    MaskValue(match.GetGroupContent("approvalCode")),
                    match.GetGroupContent("suffix"),
                    match.GetGroupContent("afterCreditCard"));
                result = result.Replace(match.Value, builderAuxiliar.ToString());
            }
            return result;
        }

        private static StringBuilder RemoveSensitiveInformationFromRequest(StringBuilder request)
        {
            var result = request;
            var builderAuxiliar = new StringBuilder();
            var matchResults = RemoveSensitiveInformationRegex.Matches(request.ToString());
            foreach (Match match in matchResults)
            {
                builderAuxiliar.Clear();
                // The CVV argument is the empty string, so the prefix is kept and the digits
                // vanish; CVV="123" loses its "123".
                builderAuxiliar.AppendFormat(cvvStringFormat, match.GetGroupContent("beforeCVV"),
                    match.GetGroupContent("prefix"),
                    match.GetGroupContent("cvvPrefix"),
                    string.Empty,
                    match.GetGroupContent("suffix"),
                    match.GetGroupContent("afterCVV"));//just the begining of the string (so the payment data is not displayed) and the suffix
                
                result = result.Replace(match.Value, builderAuxiliar.ToString());
            }
            return result;
        }

        /// <summary>
        /// Returns the value unchanged when it has four or fewer characters.
        /// </summary>
        private static string MaskCreditCardNumber(string ccNumber)
        {
            if (!string.IsNullOrEmpty(ccNumber) && ccNumber.Length > 4)
            {
                var maskToUse = maskingValue.ToString();
                // The pattern needs exactly length minus four digits followed by four digits, so
                // it matches only an all-digit value; "12345678" becomes "XXXX5678", while
                // "1234-5678" fails the match and is returned as is.
                var regEx = new Regex("(?<maskDigits>[0-9]{" + (ccNumber.Length - 4).ToString(System.Globalization.CultureInfo.InvariantCulture) +
                    "})(?<lastFourDigits>[0-9]{4})");
                Match m = regEx.Match(ccNumber);
                if (m.Success)
                {
                    return maskToUse.PadRight(m.Groups["maskDigits"].Value.Length, maskingValue) + m.Groups["lastFourDigits"].Value;
                }
            }
            return ccNumber;
        }

        /// <summary>
        /// Replaces every character with 'X' and keeps the length, so "12/25" becomes "XXXXX"; null
        /// or empty input is returned as it is.
        /// </summary>
        private static string MaskValue(string maskedValue)
        {
            if (!string.IsNullOrEmpty(maskedValue))
            {
                var maskToUse = maskingValue.ToString();
                return maskToUse.PadRight(maskedValue.Length, maskingValue);
            }
            return maskedValue;
        }
        #endregion
    }
}
