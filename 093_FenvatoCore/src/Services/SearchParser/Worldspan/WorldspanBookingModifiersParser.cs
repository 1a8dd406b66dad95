/*
 * Pulls booking options out of a raw booking command by running a fixed set of regexes against the
 * whole string. Each regex keys on a "/XX-" marker. ParseBookingModifiers first tries the
 * payment-card pattern, which yields both card details and a deposit-or-guarantee type. It then
 * calls FillModifier once per option pattern, converting the captured text to a byte or leaving it
 * as a string. Only the first match of each pattern is used, and a pattern that does not match
 * leaves its ModifierType out of the result.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Booking;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    public class WorldspanBookingModifiersParser
    {
        /// <summary>
        /// Matches a command ending in "/G-CC" or "/G-DEPCC" with nothing after it, meaning a
        /// payment type with no card data.
        /// </summary>
        public static readonly Regex PnrPaymentRegex = new Regex("/G-(DEP)?CC$", RegexOptions.Compiled);
        /// <summary>
        /// Group 1 is DEP or empty, group 2 is a two-letter card type, and group 3 is 1 to 16
        /// digits or X's followed by four digits. Group 4 is the month in either "MM" or "MM-"
        /// form, and group 7 is a two-digit year. The match must end at the end of the string or at
        /// a slash.
        /// </summary>
        public static readonly Regex PaymentDetailsRegex =
            new Regex(@"/G-(DEP)?CC([A-Z]{2})([\dX]{1,16}\d{4})EXP((0[1-9]|1[0-2])|(0[1-9]|1[0-2])-)(\d{2})($|/)", RegexOptions.Compiled);
        public static readonly Regex FrequentGuestPattern =
            new Regex(@"/FG-([A-Z0-9]{1,30})", RegexOptions.Compiled);
        public static readonly Regex CorporateDiscountPattern =
            new Regex(@"/CD-([A-Z0-9]{1,30})", RegexOptions.Compiled);
        public static readonly Regex FrequentTravelerPattern =
            new Regex(@"/FT-([A-Z0-9]{1,30})", RegexOptions.Compiled);
        /// <summary>
        /// These count patterns capture exactly one digit, 0 to 9, so the value always fits in the
        /// byte that ParseByteModifier returns.
        /// </summary>
        public static readonly Regex ExtraAdultPattern =
            new Regex(@"/EX-(\d{1})", RegexOptions.Compiled);
        public static readonly Regex ExtraChildPattern =
            new Regex(@"/EC-(\d{1})", RegexOptions.Compiled);
        public static readonly Regex RollawayBedAdultPattern =
            new Regex(@"/RA-(\d{1})", RegexOptions.Compiled);
        public static readonly Regex RollawayBedChildPattern =
            new Regex(@"/RC-(\d{1})", RegexOptions.Compiled);
        public static readonly Regex NumberOfRoomsPattern =
            new Regex(@"/N-(\d{1})", RegexOptions.Compiled);
        public static readonly Regex CribPattern =
            new Regex(@"/CR-(\d{1})", RegexOptions.Compiled);
        /// <summary>
        /// Free-text options capture everything up to the next slash or the end of the string.
        /// </summary>
        public static readonly Regex NameOverridePattern =
            new Regex(@"/NM-([^/]+)", RegexOptions.Compiled);
        public static readonly Regex ServiceInformationPattern =
            new Regex(@"/SI-([^/]+)", RegexOptions.Compiled);
        public static readonly Regex TourNumberPattern =
            new Regex(@"/IT-([^/]+)", RegexOptions.Compiled);
        public static readonly Regex SpecialPrintPattern =
            new Regex(@"/SP-([^/]+)", RegexOptions.Compiled);
        public static readonly Regex BookingSourcePattern =
            new Regex(@"/BS-(\d{7,8})", RegexOptions.Compiled);
        /// <summary>
        /// Both alternatives store into the named group1. The first takes "FLT" plus a
        /// two-character carrier, a four-character flight and "-T" with four digits. The second
        /// takes 1 to 15 characters of free text that does not start with FLT and is followed by a
        /// slash or the end.
        /// </summary>
        public static readonly Regex ArrivalInfoPattern =
            new Regex(@"/ARR-(?<group1>FLT[a-zA-Z\d]{2}[a-zA-Z\d]{4}-T\d{4})|/ARR-(?<group1>(?!FLT)[a-zA-Z\d\s\-\.]{1,15})(?=$|/)", RegexOptions.Compiled);
        public static readonly Regex AirportPickupPattern =
            new Regex(@"/PUP-([a-zA-Z\d\s\-\.]{1,150})(?=$|/)", RegexOptions.Compiled);
        public static readonly Regex PaymentIataNumber =
            new Regex(@"/G-AGT([0-9]+)", RegexOptions.Compiled);

        /// <summary>
        /// Each ModifierType is added at most once, because every pattern feeds a different type.
        /// Dictionary.Add therefore does not hit a duplicate key here.
        /// </summary>
        public Dictionary<ModifierType, object> ParseBookingModifiers(string command)
        {
            var modifiers = new Dictionary<ModifierType, object>();
            var match = PaymentDetailsRegex.Match(command);
            if (match.Success)
            {
                // Both the payment type and the card are derived from the same match. A "/G-...CC"
                // without valid card and expiry parts adds neither.
                var paymentType = ParsePaymentType(match.Groups[1].Value);
                var cardDetails = ParseCreditCardDetails(match);
                modifiers.Add(ModifierType.CreditCard, cardDetails);
                modifiers.Add(ModifierType.PaymentType, paymentType);
            }
            FillModifier(command, NumberOfRoomsPattern, modifiers, ModifierType.NumberOfRooms,
                ParseByteModifier);
            FillModifier(command, FrequentGuestPattern, modifiers, ModifierType.FrequentGuestId,
                ParseStringModifier);
            FillModifier(command, CorporateDiscountPattern, modifiers, ModifierType.CorporateDiscountId,
                ParseStringModifier);
            FillModifier(command, FrequentTravelerPattern, modifiers, ModifierType.FrequentFlyerId,
                ParseStringModifier);
            FillModifier(command, ExtraAdultPattern, modifiers, ModifierType.ExtraAdults,
                ParseByteModifier);
            FillModifier(command, ExtraChildPattern, modifiers, ModifierType.ExtraChildren,
                ParseByteModifier);
            FillModifier(command, RollawayBedAdultPattern, modifiers, ModifierType.AdultRollaway,
                ParseByteModifier);
            FillModifier(command, RollawayBedChildPattern, modifiers, ModifierType.ChildRollaway,
                ParseByteModifier);
            FillModifier(command, CribPattern, modifiers, ModifierType.InfantCrib,
                ParseByteModifier);
            FillModifier(command, NameOverridePattern, modifiers, ModifierType.NameOverride,
                ParseStringModifier);
            FillModifier(command, ServiceInformationPattern, modifiers, ModifierType.SpecialService,
                ParseStringModifier);
            FillModifier(command, TourNumberPattern, modifiers, ModifierType.TourNumber,
                ParseStringModifier);
            FillModifier(command, BookingSourcePattern, modifiers, ModifierType.BookingSource,
                ParseStringModifier);
            FillModifier(command, SpecialPrintPattern, modifiers, ModifierType.SpecialPrint,
                ParseStringModifier);
            FillModifier(command, ArrivalInfoPattern, modifiers, ModifierType.ArrivalInfo,
                ParseStringModifier);
            FillModifier(command, AirportPickupPattern, modifiers, ModifierType.AirportPickup,
                ParseStringModifier);
            FillModifier(command, PaymentIataNumber, modifiers, ModifierType.AgencyGuarantee,
                ParseStringModifier);
            return modifiers;
        }

        /// <summary>
        /// Any value other than DEP, including the empty group when DEP is absent, maps to
        /// Guarantee.
        /// </summary>
        public static PaymentCommandType ParsePaymentType(string paymentType)
        {
            return paymentType.ToUpper() == "DEP" 
                ? PaymentCommandType.Deposit 
                : PaymentCommandType.Guarantee;
        }

        /// <summary>
        /// Returns false and adds nothing when the pattern does not match. Otherwise it converts
        /// the chosen capture with getValueFromString and adds it under modifierType, so a
        /// conversion exception propagates to the caller.
        /// </summary>
        private static bool FillModifier<T>(string command, Regex pattern, Dictionary<ModifierType, object> modifiers,
            ModifierType modifierType, Func<string, T> getValueFromString)
        {
            var match = pattern.Match(command);
            if (!match.Success) return false;
            // If group1 was matched, it's the one we're after. Otherwise, matching group is the one we need
            var matchGroup = match.Groups["group1"].Value;
            // For patterns without a named group1, that group's value is empty, so the first
            // numbered group is used instead.
            string matchToValue = !string.IsNullOrWhiteSpace(matchGroup)
                ? matchGroup
                : match.Groups[1].Value;
            var value = getValueFromString(matchToValue);
            modifiers.Add(modifierType, value);
            return match.Success;
        }

        /// <summary>
        /// If group 2 is not a CreditCardCommandType name (case-insensitive), CardType keeps its
        /// default value.
        /// </summary>
        private static ICreditCardDetails ParseCreditCardDetails(Match match)
        {
            var cardDetails = new CreditCardDetails();
            CreditCardCommandType cardType;
            if (Enum.TryParse(match.Groups[2].Value, true, out cardType))
                cardDetails.CardType = cardType;
            cardDetails.CardNumber = match.Groups[3].Value.ToSecureString();

            // The "-" in the "MM-" form of group 4 is removed before parsing the month. The expiry
            // is the last tick of that month. For EXP12-25, the year is 2025 and the month is 12,
            // giving 2025-12-01 plus one month minus one tick, which is the end of 2025-12-31.
            if (match.Groups[4].Success && match.Groups[7].Success)
            {
                var year = 2000 + int.Parse(match.Groups[7].Value);
                var month = int.Parse(match.Groups[4].Value.Replace("-", string.Empty));
                cardDetails.ExpirationDate = new DateTime(year, month, 1).AddMonths(1).AddTicks(-1);
            }

            return cardDetails;
        }

        private static string ParseStringModifier(string match)
        {
            return match;
        }

        private static byte ParseByteModifier(string match)
        {
            return byte.Parse(match);
        }
    }
}
