/*
 * Turns a command pattern into the matching entries of a booking file, written back as command
 * text. ReadPnrCommandFromPattern picks a reader by the pattern's prefix. Each reader returns a
 * dictionary from an entry number to a command string. The remark readers split the pattern with
 * the static regexes and build a text matcher with the base class's CreateRegexForText. They keep
 * only entries whose category, segment and text agree. No state is kept besides the static regexes
 * and constants, so calls can come in any order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Common;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Utils.Constants;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices
{
    public class ElsavanPnrCommandReader : PnrCommandReaderBase, IPnrReaderService
    {
        /// <summary>
        /// Matches NP. with an optional type of up to two letters ended by one or two asterisks,
        /// then free text. The lazy quantifier grows the type only until an asterisk follows:
        /// "NP.H**ABC" gives type "H" and free text "ABC", while "NP.ABC" skips the optional part
        /// and gives an empty type.
        /// </summary>
        private static readonly Regex NpRegex = new Regex(string.Format("^NP\\.((?<{0}>([A-Z]{{0,2}}?))\\*\\*?)?(?<{1}>.*)", typeGroup, freeTextGroup), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Matches DI. with an optional type of up to two letters ended by a dash; with no dash,
        /// everything after DI. is free text and the type is empty.
        /// </summary>
        private static readonly Regex DiRegex = new Regex(string.Format("^DI\\.((?<{0}>[A-Z]{{0,2}})-)?(?<{1}>.*)", typeGroup, freeTextGroup), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// The interval alternative is tried before the single digit, so "RI.S2-4*X" fills
        /// SEGINTERVAL and "RI.S3*X" fills SEGNUMBER. A two-digit segment such as "S12*" fits
        /// neither, so it stays in the free text.
        /// </summary>
        private static readonly Regex RiRegex = new Regex(string.Format("^RI.(S((?<{0}>\\d-\\d)|(?<{1}>\\d))\\*)?(?<{2}>.*)", segmentsIntervalGroup, segmentGroup, freeTextGroup), RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// The regexes above and the Groups lookups in the readers share these names as keys; being
        /// const, they are already set when the static regexes are built.
        /// </summary>
        private const string typeGroup = "TYPE";
        private const string freeTextGroup = "FREETEXT"; 
        private const string segmentsIntervalGroup = "SEGINTERVAL";
        private const string segmentGroup = "SEGNUMBER";

        /// <summary>
        /// Each prefix both selects a reader and begins the command text that reader returns.
        /// </summary>
        private const string NpDot = "NP.";
        private const string DiDot = "DI.";
        private const string RiDot = "RI.";
        private const string MtDot = "MT.";
        private const string MfDot = "MF.";

        /// <summary>
        /// Checks ignore case, and no prefix is the start of another: MF., MT., DI., NP. and RI.
        /// differ from M., D., N. and R. in their second character. A pattern with no known prefix
        /// yields an empty dictionary.
        /// </summary>
        public Dictionary<int, string> ReadPnrCommandFromPattern(string pattern, BookingFile bookingFile) {
            if (pattern.StartsWith(DiDot, StringComparison.InvariantCultureIgnoreCase))
                return ReadInvoiceRemarks(pattern, bookingFile);
            if (pattern.StartsWith(NpDot, StringComparison.InvariantCultureIgnoreCase))
                return ReadNotepadRemarks(pattern, bookingFile);
            if (pattern.StartsWith(RiDot, StringComparison.InvariantCultureIgnoreCase))
                return ReadItineraryRemarks(pattern, bookingFile);
            if (pattern.StartsWith("P.", StringComparison.InvariantCultureIgnoreCase))
                return ReadPhoneGroupField(pattern, bookingFile);
            if (pattern.StartsWith("F.", StringComparison.InvariantCultureIgnoreCase))
                return ReadFormOfPayment(pattern, bookingFile);
            if (pattern.StartsWith("N.", StringComparison.InvariantCultureIgnoreCase))
                return ReadPassengerName(pattern, bookingFile);
            if (pattern.StartsWith("M.", StringComparison.InvariantCultureIgnoreCase))
                return ReadFrequentFlyerNumber(pattern, bookingFile);
            if (pattern.StartsWith("W.", StringComparison.InvariantCultureIgnoreCase))
                return ReadCustomerAddress(pattern, bookingFile);
            if (pattern.StartsWith(MfDot, StringComparison.InvariantCultureIgnoreCase))
                return ReadEmailFrom(pattern, bookingFile);
            if (pattern.StartsWith("D.", StringComparison.InvariantCultureIgnoreCase))
                return ReadDeliveryAddress(pattern, bookingFile);
            if (pattern.StartsWith("T.", StringComparison.InvariantCultureIgnoreCase))
                return ReadTicketIssue(pattern, bookingFile);
            if (pattern.StartsWith(MtDot, StringComparison.InvariantCultureIgnoreCase))
                return ReadEmailTo(pattern, bookingFile);
            if (pattern.StartsWith("R.", StringComparison.InvariantCultureIgnoreCase))
                return ReadNeedReceived(pattern, bookingFile);
            return new Dictionary<int, string>();
        }
       
        public Dictionary<int, string> ReadInvoiceRemarks(string pattern, BookingFile bookingFile) {
            var result = new Dictionary<int, string>();
            var parsedIntruction = DiRegex.Match(pattern);
            var type = parsedIntruction.Groups[typeGroup].Value;
            var freeText = parsedIntruction.Groups[freeTextGroup].Value;
            var freeTextRegex = new Regex(CreateRegexForText(freeText.Trim()), RegexOptions.IgnoreCase);
            foreach (var remark in bookingFile.InvoiceRemarks) {
                // An empty type matches only a category that is the empty string, never a null
                // one. A repeated remark number makes Add throw.
                if (type.Equals(remark.Category, StringComparison.InvariantCultureIgnoreCase)
                    && !string.IsNullOrEmpty(remark.Text)
                    && freeTextRegex.IsMatch(remark.Text.Trim())) {
                    // Example: "DI.AB-HELLO" and a remark of category "ab" with text "SAY HELLO"
                    // give "DI.AB-SAY HELLO". Text without variables matches anywhere in the
                    // remark, and each "@" is written out as ".".
                    result.Add(remark.Number, DiDot + type + (string.IsNullOrEmpty(type) ? string.Empty : "-") + remark.Text.EmptyIfNull().Replace("@", "."));
                }
            }
            return result;
        }

        public Dictionary<int, string> ReadNotepadRemarks(string pattern, BookingFile bookingFile) {
            var result = new Dictionary<int, string>();
            var parsedIntruction = NpRegex.Match(pattern);
            var type = parsedIntruction.Groups[typeGroup].Value;
            var freeText = parsedIntruction.Groups[freeTextGroup].Value;
            // A one-letter type is compared with an asterisk: H and C put it after the letter,
            // other letters before it. So "H" looks for category "H*" and "A" for "*A"; empty and
            // two-letter types are compared unchanged.
            var expectedType = type.Length == 1 ?
                (type.StartsWith("H") || type.StartsWith("C") ? type + "*" : "*" + type) : type;
            var freeTextRegex = new Regex(CreateRegexForText(freeText.Trim()), RegexOptions.IgnoreCase);
            foreach (var remark in bookingFile.Remarks) {
                if (expectedType.Equals(remark.Category.EmptyIfNull(), StringComparison.InvariantCultureIgnoreCase)
                    && freeTextRegex.IsMatch(remark.Text.Trim())) {
                    // The type is rebuilt in command form: H or C gives "H**" or "C**", another
                    // letter gives "A*", two letters give "AB*", no type gives nothing. Matching
                    // uses the trimmed text, but the output keeps the original text, so "NP.H*ABC"
                    // and remark text "ABC DEF" yield "NP.H**ABC DEF".
                    var curentType = string.Empty;
                    if (type == "X") {
                        curentType = "X*";
                    }
                    else if (type.Length == 1) {
                        if (expectedType.StartsWith("*")) {
                            curentType = type + "*";
                        }
                        else {
                            curentType = type + "**";
                        }
                    }
                    else if (type.Length == 2) {
                        if (type.StartsWith("*"))
                            type = type.Replace("*", string.Empty);
                        curentType = type + "*";
                    }
                    result.Add(remark.Number, NpDot + curentType + remark.Text);
                }
            }
            return result;
        }

        public Dictionary<int, string> ReadItineraryRemarks(string pattern, BookingFile bookingFile) {
            var result = new Dictionary<int, string>();
            var parsedInstruction = RiRegex.Match(pattern);
            var segmentInterval = parsedInstruction.Groups[segmentsIntervalGroup].Value;
            var segment = parsedInstruction.Groups[segmentGroup].Value;
            var freeText = parsedInstruction.Groups[freeTextGroup].Value;
            // Unlike the other remark readers, this one does not trim the free text before
            // building the matcher.
            var freeTextRegex = new Regex(CreateRegexForText(freeText), RegexOptions.IgnoreCase);
            foreach (var remark in bookingFile.ItineraryRemarks) {
                // A pattern with no segment or interval matches only remarks with no segment number.
                // A pattern with a segment or interval matches only remarks tied to a segment in it.
                if (string.IsNullOrEmpty(segment) && string.IsNullOrEmpty(segmentInterval)) {
                    if (!remark.SegmentNumber.HasValue && freeTextRegex.IsMatch(remark.Text))
                        result.Add(remark.Number, RiDot + remark.Text);
                }
                else if (remark.SegmentNumber.HasValue) {
                    // An interval takes priority; otherwise the remark's segment number, written
                    // as an invariant decimal string, must equal the single captured digit.
                    if (!string.IsNullOrEmpty(segmentInterval)) {
                        // Both ends are inclusive: with "2-4", segments 2, 3 and 4 match, and the
                        // interval is written back as it was given.
                        var bounds = segmentInterval.Split('-');
                        var number = remark.SegmentNumber.Value;
                        if (number >= int.Parse(bounds[0], CultureInfo.InvariantCulture) &&
                            number <= int.Parse(bounds[1], CultureInfo.InvariantCulture) &&
                            freeTextRegex.IsMatch(remark.Text))
                            result.Add(remark.Number, RiDot + "S" + segmentInterval + "*" + remark.Text);
                    }
                    else if (remark.SegmentNumber.Value.ToString(CultureInfo.InvariantCulture).Equals(segment) &&
                        freeTextRegex.IsMatch(remark.Text)) {
                        result.Add(remark.Number, RiDot + "S" + segment + "*" + remark.Text);
                    }
                }
            }
            return result;
        }

        public Dictionary<int, string> ReadPhoneGroupField(string pattern, BookingFile bookingFile) {
            return new Dictionary<int, string>();
        }

        public Dictionary<int, string> ReadFormOfPayment(string pattern, BookingFile bookingFile) {
            var result = new Dictionary<int, string>();
            if (bookingFile == null || bookingFile.FormOfPayment == null)
                return result;
            var fPay = bookingFile.FormOfPayment;
            // Guarantee and specific card forms both become "F.S". A card payment becomes "F."
            // plus issuer code, card number and "/D" with a two-digit month and two-digit year.
            // Types not listed add nothing; otherwise there is a single entry, keyed 1.
            switch (fPay.TypeOfPayment) {
                case TypeOfPayment.GuaranteeCreditCard:
                    result.Add(1, "F.S");
                    break;
                case TypeOfPayment.SpecificCreditCard:
                    result.Add(1, "F.S");
                    break;
                case TypeOfPayment.CheckAuthorization:
                    result.Add(1, "F.CK");
                    break;
                case TypeOfPayment.GrantedTravelRequest:
                    result.Add(1, "F.GRA");
                    break;
                case TypeOfPayment.CreditCard:
                    result.Add(1, "F." + fPay.IssuerCode + fPay.CreditCardNumber + "/D" + fPay.CreditCardExpirationDate.ToString("MMyy"));
                    break;
                case TypeOfPayment.InvoicePayment:
                    result.Add(1, "F.INV" + fPay.FreeTextRemark);
                    break;
                case TypeOfPayment.MerchandiseService:
                    result.Add(1, "F.MS" + fPay.FreeTextRemark);
                    break;
                default:
                    break;
            }
            return result.ToDictionary(x => x.Key, x => x.Value);
        }

        public Dictionary<int, string> ReadPassengerName(string pattern, BookingFile bookingFile) {
            return new Dictionary<int, string>();
        }

        public Dictionary<int, string> ReadFrequentFlyerNumber(string pattern, BookingFile bookingFile) {
            return new Dictionary<int, string>();
        }

        public Dictionary<int, string> ReadCustomerAddress(string pattern, BookingFile bookingFile) {
            return ReadCustomerAdsress(".", "*", pattern, bookingFile);
        }

        public Dictionary<int, string> ReadEmailFrom(string pattern, BookingFile bookingFile) {
            var result = new Dictionary<int, string>();
            // Only addresses flagged as sender that pass the shared email check are kept, each
            // keyed by its own number. An address flagged both ways also appears in ReadEmailTo,
            // and a repeated number makes Add throw.
            foreach (var address in bookingFile.EmailAddresses) {
                if (address.IsFromAddress && Fenvato.GallaDor.Utils.Constants.Constants.EmailValidationRegex.IsMatch(address.Address)) {
                    result.Add(address.Number, MfDot + address.Address);
                }
            }
            return result;
        }

        public Dictionary<int, string> ReadEmailTo(string pattern, BookingFile bookingFile) {
            var result = new Dictionary<int, string>();
            // Uses the same filter as ReadEmailFrom, applied to the recipient flag and written
            // with the MT. prefix.
            foreach (var address in bookingFile.EmailAddresses) {
                if (address.IsToAddress && Fenvato.GallaDor.Utils.Constants.Constants.EmailValidationRegex.IsMatch(address.Address)) {
                    result.Add(address.Number, MtDot + address.Address);
                }
            }
            return result;
        }

        public Dictionary<int, string> ReadDeliveryAddress(string pattern, BookingFile bookingFile) {
            return new Dictionary<int, string>();
        }

        public Dictionary<int, string> ReadTicketIssue(string pattern, BookingFile bookingFile) {
            var result = new Dictionary<int, string>();
            if (bookingFile.TicketIssue == null)
                return result;
            // "ddMMM" uses the invariant culture's month abbreviation, so the command text doesn't
            // depend on the thread culture. The entry is always keyed as line 1.
            result.Add(1, "T.TAU/" + bookingFile.TicketIssue.ActionDateTime.ToString("ddMMM", CultureInfo.InvariantCulture) + "/" + bookingFile.TicketIssue.Text);
            return result;
        }

        public Dictionary<int, string> ReadNeedReceived(string pattern, BookingFile bookingFile) {
            return new Dictionary<int, string>();
        }
    }
}
