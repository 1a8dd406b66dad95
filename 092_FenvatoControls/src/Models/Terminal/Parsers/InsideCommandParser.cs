/*
 * Recognises, validates and parses the INSIDE booking entry: a two-digit room count and INSIDE
 * header followed by slash-separated parameters. IsInsideCommandValid requires the header plus a
 * payment-like or frequent-guest parameter. It rejects any text left once GetUnknownParameters
 * strips one occurrence of each known parameter. ParseCommand turns a valid entry into
 * BookingInfo. UpdatePnrDetails and SetBookingPreferences rewrite or extend a command's Parameters
 * string, using the credit-card provider as the only instance state.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Booking;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Models.Terminal.Parsers
{
    public class InsideCommandParser : IBookingCommandParser
    {
        private readonly ICreditCardsProvider creditCardsProvider;

        public InsideCommandParser(ICreditCardsProvider creditCardsProvider)
        {
            this.creditCardsProvider = creditCardsProvider;
        }

        /// <summary>
        /// Matches a whole entry ending in /G-CC, /G-DPSTCC or /G-PAYCC, for example
        /// 02INSIDE1/EX-1/G-CC, and is not anchored to the start.
        /// </summary>
        public static readonly Regex UpdateTerminalCommandPattern = new Regex(
            @"(\d{2})INSIDE(\d+)?.*/G-(DPST|PAY)?CC(\s*)",
            RegexOptions.Compiled);
        /// <summary>
        /// The PNR-payment marker must end the text; group 1 holds DPST, PAY or an empty string.
        /// </summary>
        private static readonly Regex PnrPaymentRegex = new Regex(
           @"/G-(DPST|PAY)?CC$",
            RegexOptions.Compiled);

        /// <summary>
        /// Group 2 is a two-letter card code, group 3 a number of 5 to 30 digits or X ending in
        /// four digits, group 4 the month 01 to 12 and group 7 the two-digit year. For
        /// /G-AB4111XXXX1111EXP0327 these are AB, 4111XXXX1111, 03 and 27.
        /// </summary>
        private static readonly Regex PaymentDetailsRegex = new Regex(
            @"/G-(DPST|PAY)?([A-Z]{2})([\dX]{1,26}\d{4})EXP((0[1-9])|(1[0-2]))([0-9][0-9])",
            RegexOptions.Compiled);

        private static readonly Regex ExtraAdultPattern = new Regex(
            @"/EX-(\d{1,2})",
            RegexOptions.Compiled);

        private static readonly Regex ExtraChildPattern = new Regex(
            @"/EC-(\d{1,2})",
            RegexOptions.Compiled);

        private static readonly Regex CribPattern = new Regex(
            @"/CR-(\d{1,2})",
            RegexOptions.Compiled);

        private static readonly Regex RollawayBedAdultPattern = new Regex(
            @"/RA-(\d{1,2})",
            RegexOptions.Compiled);

        private static readonly Regex RollawayBedChildPattern = new Regex(
            @"/RC-(\d{1,2})",
            RegexOptions.Compiled);

        private static readonly Regex CardholderNameRegex = new Regex(
            @"/CN-[A-Z0-9\-*\s]*",
            RegexOptions.Compiled);

        private static readonly Regex CardSecurityRegex = new Regex(
            @"/CS-[0-9*]*",
            RegexOptions.Compiled);

        /// <summary>
        /// Group 1 is an optional two-letter prefix and group 2 the rest. /FG-AB123 gives AB and
        /// 123, but /FG-AB gives no prefix and AB, since group 2 needs at least one character.
        /// </summary>
        private static readonly Regex FrequentGuestPattern = new Regex(
            @"/FG-([A-Z]{2})?([A-Z0-9]+)",
            RegexOptions.Compiled);

        private static readonly Regex FrequentTravelerPattern = new Regex(
            @"/FT-([A-Z0-9]{2})(\w{0,18})",
            RegexOptions.Compiled);

        private static readonly Regex CorporateDiscountPattern = new Regex(
            @"/CD-([A-Z0-9]+)",
            RegexOptions.Compiled);

        private static readonly Regex ServiceInformationPattern = new Regex(
            @"(/SI-[^/]+)",
            RegexOptions.Compiled);

        private static readonly Regex NameOverridePattern = new Regex(
            @"/NM-([A-Z0-9]*)\s([A-Z0-9\s]*)",
            RegexOptions.Compiled);

        private static readonly Regex AddressPattern = new Regex(
            @"/(W|AD)-(?<address>[A-Z0-9\*\@|¤\s-.]+)",
            RegexOptions.Compiled);

        private static readonly Regex TourNumberPattern = new Regex(
            @"/IT-?(\w+)",
            RegexOptions.Compiled);

        /// <summary>
        /// Anchored to the start; group 1 is the two-digit room count, and group 2 an optional
        /// number after INSIDE.
        /// </summary>
        private static readonly Regex CommandHeader = new Regex(
            @"^(\d{2})INSIDE(\d+)?",
            RegexOptions.Compiled);

        private static readonly Regex IataNumberPattern = new Regex(
            @"/AGT([0-9]+)",
            RegexOptions.Compiled);

        private static readonly Regex PaymentIataNumber = new Regex(
            @"/G-AGT([0-9]+)",
            RegexOptions.Compiled);

        private static readonly Regex IdNumberPattern = new Regex(
            @"/ID-([^/]+)",
            RegexOptions.Compiled);

        private static readonly Regex ChildDetailsPattern = new Regex(
            @"/CH-([0-9]{1,2})(A[0-9]{1,2}){0,9}",
            RegexOptions.Compiled);

        public static bool IsPnrDetailsPrepayment(string commandText)
        {
            Match match;
            // The non-short-circuit & runs the regex even when validation fails, which makes match
            // definitely assigned. Only a valid entry whose marker reads PAY returns true, so
            // /G-CC and /G-DPSTCC give false.
            bool isPnrPayment = IsInsideCommandValid(commandText) & (match = PnrPaymentRegex.Match(commandText)).Success;
            string paymentDescription = match.Groups[1].Value;
            return isPnrPayment && paymentDescription == "PAY";
        }

        public static bool IsInsideCommandValid(string commandText)
        {
            string command = commandText.Trim();

            // Besides the header, card details, a frequent guest, the PNR-payment marker or agency
            // payment must be present, so 02INSIDE1/EX-1 alone is rejected.
            if (!CommandHeader.IsMatch(command) ||
                (!PaymentDetailsRegex.IsMatch(command) && !FrequentGuestPattern.IsMatch(command) &&
                 !PnrPaymentRegex.IsMatch(command) && !PaymentIataNumber.IsMatch(command)))
            {
                return false;
            }

            string unknownParameters = GetUnknownParameters(command);
            // Together with the final return this accepts only an empty remainder. Since each
            // pattern is stripped once, a repeated parameter or a space between parameters leaves
            // text behind and fails.
            if (!string.IsNullOrEmpty(unknownParameters) && !unknownParameters.StartsWith("/"))
            {
                return false;
            }

            return string.IsNullOrWhiteSpace(unknownParameters);
        }

        /// <summary>
        /// Works on the untrimmed text without checking the header. 02INSIDE1/XX-1/G-CC gives
        /// UNSUPPORTED PARAMETER(S):/XX-1; an empty remainder or one not starting with a slash
        /// gives null.
        /// </summary>
        public static string GetInvalidParametersMessage(string commandText)
        {
            string unknownParameters = GetUnknownParameters(commandText);
            if (string.IsNullOrEmpty(unknownParameters))
            {
                return null;
            }

            if (!unknownParameters.StartsWith("/"))
            {
                return null;
            }

            return string.Format("{0}{1}", "UNSUPPORTED PARAMETER(S):", unknownParameters);
        }

        public bool IsPnrDetailsCommandEntered(string commandText)
        {
            return IsInsideCommandValid(commandText) && PnrPaymentRegex.IsMatch(commandText);
        }

        public void UpdatePnrDetails(IBookingTerminalCommand command, IPnrDetails pnrDetails)
        {
            // Upper-casing and trimming lets the end-anchored marker match. The replacement is
            // applied to Parameters, which must itself end with the marker for anything to change.
            string commandText = command.CommandText.ToUpper().Trim();
            // DPST becomes Deposit, and PAY or an empty prefix becomes CreditCard. The rebuilt /G-
            // prefix therefore comes from that type's description, not from the text entered.
            var paymentType = ParsePaymentType(PnrPaymentRegex.Match(commandText).Groups[1].Value);
            string paymentString = paymentType.ToDescriptionString().ToUpperInvariant().Trim();
            var creditCardString = $"/G-{paymentString}{pnrDetails.GetFormattedCreditCard(creditCardsProvider)}";
            command.Parameters = PnrPaymentRegex.Replace(command.Parameters, creditCardString);
        }

        public void UpdatePnrDetails(IBookingTerminalCommand command, string pnrString)
        {
            string commandText = command.CommandText.ToUpper().Trim();
            PaymentCommandType paymentType = ParsePaymentType(PnrPaymentRegex.Match(commandText).Groups[1].Value);
            pnrString = $"/G-{paymentType.ToDescriptionString().ToUpperInvariant().Trim()}{pnrString}";
            command.Parameters = PnrPaymentRegex.Replace(command.Parameters, pnrString);
        }

        public void SetBookingPreferences(IBookingTerminalCommand command, IBookingPreferences preferences)
        {
            // Blank strings and a null card are skipped. The rest are appended in the order CD,
            // FT, FG, G, SI, without checking what Parameters already holds.
            var preferencesParameters = new List<string>(5);
            
            if (!string.IsNullOrWhiteSpace(preferences.CorporateDiscountNumber))
            {
                preferencesParameters.Add("/CD-" + preferences.CorporateDiscountNumber);
            }

            if (!string.IsNullOrWhiteSpace(preferences.FrequentTravellerNumber))
            {
                preferencesParameters.Add("/FT-" + preferences.FrequentTravellerNumber);
            }

            if (!string.IsNullOrWhiteSpace(preferences.FrequentGuestNumber))
            {
                preferencesParameters.Add("/FG-" + preferences.FrequentGuestNumber);
            }

            if (preferences.CreditCard != null)
            {
                preferencesParameters.Add("/G-" + preferences.CreditCard.ToString(preferences.CreditCardShouldBeMasked, creditCardsProvider));
            }

            if (!string.IsNullOrWhiteSpace(preferences.SpecialInformation))
            {
                preferencesParameters.Add("/SI-" + preferences.SpecialInformation);
            }

            foreach (string message in preferencesParameters)
            {
                command.Parameters += message;
            }
        }

        public IBookingInfo ParseCommand(string command, Dictionary<ModifierType, object> bookingModifiers = null)
        {
            // Upper-casing lets lower-case entries pass validation, unlike the static checks,
            // which take the text as given.
            command = command.ToUpper().Trim();

            if (!IsInsideCommandValid(command))
            {
                return null;
            }

            var paymentMatch = PaymentDetailsRegex.Match(command);
            var frequentGuestMatch = FrequentGuestPattern.Match(command);
            var headerMatch = CommandHeader.Match(command);
            var addressMatch = AddressPattern.Match(command);
            
            // Matches that may have failed are still used: without card details the number is
            // empty, no expiry is set and the type falls back to CreditCard. For 02INSIDE1/G-CC
            // the room count is 2 and GuaranteeLine is G-CC.
            var bookingInfo = new BookingInfo
            {
                RoomsAmount = int.Parse(headerMatch.Groups[1].Value),
                CreditCardDetails = ParseCreditCardDetails(paymentMatch),
                PaymentType = ParsePaymentType(paymentMatch.Groups[1].Value),
                GuaranteeLine = CommandHeader.Replace(command, string.Empty).TrimStart(new[] { '/' }),
                FormOfPayment = GetFormOfPayment(command)
            };

            if (frequentGuestMatch.Success)
            {
                bookingInfo.FrequentGuestNumber = frequentGuestMatch.Groups[2].Value;
            }


            // The cast assumes BookingInfo.Modifiers is a Dictionary at run time, otherwise it
            // throws InvalidCastException.
            if (addressMatch.Success)
            {
                ((Dictionary<ModifierType, object>)bookingInfo.Modifiers)[ModifierType.Address] = addressMatch.Groups["address"].Value;
            }

            return bookingInfo;
        }

        /// <summary>
        /// Parses the entry as ParseCommand does; what the entry leaves out is taken from the
        /// preferences as for the H0 entry (H0CommandParser.ApplyBookingPreferences).
        /// </summary>
        public IBookingInfo ParseCommandWithBookingPreferences(string command, IBookingPreferences preferences, Dictionary<ModifierType, object> bookingModifiers = null)
        {
            var bookingInfo = ParseCommand(command, bookingModifiers);
            if (bookingInfo != null)
            {
                H0CommandParser.ApplyBookingPreferences(bookingInfo, preferences);
            }

            return bookingInfo;
        }

        #region Private members
        /// <summary>
        /// Card details take precedence over agency guarantee; an entry with only /G-CC or /FG-
        /// gives null.
        /// </summary>
        private static FormOfPayment? GetFormOfPayment(string command)
        {
            if (PaymentDetailsRegex.IsMatch(command))
                return FormOfPayment.CreditCard;

            return PaymentIataNumber.IsMatch(command) ? FormOfPayment.AgencyGuarantee : (FormOfPayment?)null;
        }

        /// <summary>
        /// Strips the first occurrence of each known parameter in a fixed order, header first, and
        /// returns whatever remains as unknown text.
        /// </summary>
        private static string GetUnknownParameters(string command)
        {
            return RemovePart(RemovePart(RemovePart(RemovePart(
                RemovePart(RemovePart(RemovePart(RemovePart(RemovePart(RemovePart(
                    RemovePart(RemovePart(RemovePart(RemovePart(RemovePart(RemovePart(
                        RemovePart(RemovePart(RemovePart(RemovePart(RemovePart(command, CommandHeader),
                            ExtraAdultPattern), ExtraChildPattern),
                            CribPattern), RollawayBedAdultPattern),
                        RollawayBedChildPattern), PaymentDetailsRegex),
                        PnrPaymentRegex), CardholderNameRegex),
                        CardSecurityRegex), FrequentGuestPattern),
                        FrequentTravelerPattern), CorporateDiscountPattern), ServiceInformationPattern),
                    NameOverridePattern), AddressPattern), TourNumberPattern), IataNumberPattern),
                PaymentIataNumber), IdNumberPattern), ChildDetailsPattern);
        }

        private static string RemovePart(string commandText, Regex regex)
        {
            return regex.Replace(commandText, string.Empty, 1);
        }

        private ICreditCardDetails ParseCreditCardDetails(Match match)
        {
            var creditCard = new CreditCardDetails();
            // After a failed match group 2 is empty but is still passed to the provider; the card
            // type is kept only when one comes back.
            var creditCardType = creditCardsProvider.GetCreditCardType(match.Groups[2].Value);
            if (creditCardType != null)
            {
                creditCard.CardType = creditCardType;
            }
            creditCard.CardNumber = match.Groups[3].Value.ToSecureString();

            // Month 03 and year 27 give year 2027. The expiry is then the first day of month 4
            // minus one tick, which is the last instant of month 3.
            if (match.Groups[4].Success && match.Groups[7].Success)
            {
                int year = 2000 + int.Parse(match.Groups[7].Value);
                int month = int.Parse(match.Groups[4].Value);
                creditCard.ExpirationDate = new DateTime(year, month, 1).AddMonths(1).AddTicks(-1);
            }
            return creditCard;
        }

        private static PaymentCommandType ParsePaymentType(string paymentType)
        {
            // The comparison is case-insensitive, and only DPST maps to Deposit.
            return paymentType.ToUpper() == "DPST" ? PaymentCommandType.Deposit : PaymentCommandType.CreditCard;
        }
        #endregion
    }
}
