/*
 * Builds one hotel sell command line from an IBookingInfo. Fixed fields (chain, property, dates,
 * adults, rate code, rooms) go into a format template, and FormatModifiersLine appends the
 * guarantee and optional modifier segments. Payment modifiers (credit card, agency guarantee,
 * ConfermaNewDeployment, ConfermaAlreadyDeployedCard) are handled first by hand and then removed
 * from the modifiers dictionary. Every remaining modifier becomes a code/value segment through
 * modifierCodes and GetModifierValue. Compiling also changes its input: it drops the payment
 * entries from bookingInfo.Modifiers and sets FormOfPayment when it was unset.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Booking;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Services
{
    public class WorldspanBookingCommandCompiler : IBookingCommandCompiler
    {
        /// <summary>
        /// Placeholders, in order: chain, property, check-in, check-out, adults, rate code, rooms,
        /// modifiers. For example, chain XX, property 123, 2 adults, rate RAC, 1 room and no
        /// modifiers give "HNP-XX123/D{in}{out}2/R-RAC/N-1".
        /// </summary>
        private const string BookingCommandWithGuaranteeInfoFormat = "HNP-{0}{1}/D{2}{3}{4}/R-{5}/N-{6}{7}";
        /// <summary>
        /// Every modifier type that can remain after payment handling needs an entry here, because
        /// the loop indexes this map directly; an empty code means that modifier is never emitted.
        /// </summary>
        private readonly Dictionary<ModifierType, string> modifierCodes = new Dictionary<ModifierType, string>
        {
            {ModifierType.ExtraAdults, "/EX-"},
            {ModifierType.ExtraChildren, "/EC-"},
            {ModifierType.InfantCrib, "/CR-"},
            {ModifierType.AdultRollaway, "/RA-"},
            {ModifierType.ChildRollaway, "/RC-"},
            {ModifierType.CardholderName, string.Empty},
            {ModifierType.CardSecurityCode, string.Empty},
            {ModifierType.FrequentGuestId, "/FG-"},
            {ModifierType.FrequentFlyerId, "/FT-"},
            {ModifierType.CorporateDiscountId, "/CD-"},
            {ModifierType.SpecialService, "/SI-"},
            {ModifierType.NameOverride, "/NM-"},
            {ModifierType.Address, string.Empty},
            {ModifierType.TourNumber, "/IT-"},
            {ModifierType.SpecialPrint, "/SP-"},
            {ModifierType.BookingSource, "/BS-"},
            {ModifierType.ArrivalInfo, "/ARR-"},
            {ModifierType.AirportPickup, "/PUP-"}
        };

        /// <summary>
        /// Matches runs of non-digits; used to reduce fax numbers to digits only.
        /// </summary>
        private static readonly Regex RegexNonDigits = new Regex(@"[^\d]+");

        #region IBookingCommandCompiler implementation

        public string CompileBookingCommand(IBookingInfo bookingInfo)
        {
            var checkinDateString = DateTimeHelper.ToWorldspanDateString(bookingInfo.CheckinDate);
            var checkoutDateString = DateTimeHelper.ToWorldspanDateString(bookingInfo.CheckoutDate);

            // Dates are formatted by DateTimeHelper first, and the modifiers line is built last,
            // as the final argument.
            var bookingCommand = string.Format(
                    BookingCommandWithGuaranteeInfoFormat,
                    bookingInfo.HotelIdentifier.HotelChain,
                    bookingInfo.HotelIdentifier.PropertyIdentifier,
                    checkinDateString,
                    checkoutDateString,
                    bookingInfo.AdultsAmount,
                    bookingInfo.RateCode,
                    bookingInfo.RoomsAmount,
                    FormatModifiersLine(bookingInfo.Modifiers, bookingInfo));

            return bookingCommand;
        }

        private string FormatModifiersLine(Dictionary<ModifierType, object> modifiers, IBookingInfo bookingInfo)
        {
            StringBuilder builder = new StringBuilder();

            // Example: Deposit, card type VI and expiry March 2027 give
            // "/G-DEPCCVI<number>EXP3-27"; the month is not zero-padded.
            if (modifiers.ContainsKey(ModifierType.PaymentType) && modifiers.ContainsKey(ModifierType.CreditCard))
            {
                var paymentCommandType = (PaymentCommandType)modifiers[ModifierType.PaymentType];
                ICreditCardDetails cc = (CreditCardDetails)modifiers[ModifierType.CreditCard];

                string paymentType = GetPaymentType(paymentCommandType);

                builder.AppendFormat("/G-{0}CC{1}{2}EXP{3}-{4}", paymentType,
                    cc.CardType, cc.CardNumber.ToRegularString(), cc.ExpirationDate.Month,
                    cc.ExpirationDate.ToString("yy"));

                // FormOfPayment is set only if still unset, so a value set by the caller is kept,
                // and otherwise the first matching block in order (card, agency, new deployment,
                // deployed card) decides it.
                if (!bookingInfo.FormOfPayment.HasValue)
                {
                    bookingInfo.FormOfPayment = FormOfPayment.CreditCard;
                }
            }

            if (modifiers.ContainsKey(ModifierType.AgencyGuarantee))
            {
                var agencyName = modifiers[ModifierType.AgencyGuarantee];
                // Appends "/G-AGT" followed by the agency value's text.
                builder.AppendFormat(string.Format("/G-AGT{0}", agencyName));

                if (!bookingInfo.FormOfPayment.HasValue)
                {
                    bookingInfo.FormOfPayment = FormOfPayment.AgencyGuarantee;
                }
            }

            // The two Conferma branches exclude each other: a new deployment wins when both are
            // present. Unlike the card branch, the payment type is trimmed here.
            if (modifiers.ContainsKey(ModifierType.PaymentType) && modifiers.ContainsKey(ModifierType.ConfermaNewDeployment))
            {
                var paymentCommandType = (PaymentCommandType)modifiers[ModifierType.PaymentType];
                var cfd = (IConfermaDetails)modifiers[ModifierType.ConfermaNewDeployment];
                string paymentType = GetPaymentType(paymentCommandType);

                System.Text.StringBuilder builderConf = new StringBuilder();

                builderConf.Append(string.Format("/G-{0}CCVAN.CF/CI-{1}", paymentType?.Trim(), cfd.AccountId.Trim()));

                if (!string.IsNullOrWhiteSpace(cfd.EmailAddress))
                {
                    builderConf.Append(string.Format("/SN-{0}", cfd.EmailAddress.Trim()));
                }

                if (!string.IsNullOrWhiteSpace(cfd.HotelFaxNumber))
                {
                    // Only digits of the fax number are sent.
                    builderConf.Append(string.Format("/FN-{0}", CleanStringOfNonDigits(cfd.HotelFaxNumber)));
                }

                if (!string.IsNullOrWhiteSpace(cfd.TravelerEmailAddress))
                {
                    builderConf.Append(string.Format("/TE-{0}", cfd.TravelerEmailAddress.Trim()));
                }

                // The payment limit is written only for manual input with a positive amount. For
                // example, USD and 150.5 give "/PL-USD150.50", always with a dot and two decimals.
                if (cfd.PaymentLimitAmount > decimal.Zero && cfd.ManualInput)
                {
                    builderConf.Append(string.Format("/PL-{0}{1}",
                                                     cfd.Currency.ToUpperInvariant(),
                                                     cfd.PaymentLimitAmount.ToString("0.00",
                                                                                     CultureInfo
                                                                                         .InvariantCulture)));
                }

                // "/PF-" is written once if either instructions or free text exist. Instructions A
                // and B with text X give "/PF-A-B-**-X"; text alone gives "/PF-**-X".
                if (cfd.PaymentInstructions?.Count > 0 || !string.IsNullOrWhiteSpace(cfd.PaymentInstructionFreeFormText?.Trim()))
                {
                    builderConf.Append("/PF-");
                }

                if (cfd.PaymentInstructions?.Count > 0)
                {
                    builderConf.Append(cfd.PaymentInstructions?.Join("-"));
                }


                if (!string.IsNullOrWhiteSpace(cfd.PaymentInstructionFreeFormText?.Trim()))
                {
                    string token = cfd.PaymentInstructions?.Count > 0 ? "-**-" : "**-";

                    builderConf.Append($"{token}{cfd.PaymentInstructionFreeFormText?.Trim()}");
                }


                builder.Append(builderConf);

                if (!bookingInfo.FormOfPayment.HasValue)
                {
                    bookingInfo.FormOfPayment = FormOfPayment.ConfermaNewDeployment;
                }
            }
            else if (modifiers.ContainsKey(ModifierType.PaymentType) && modifiers.ContainsKey(ModifierType.ConfermaAlreadyDeployedCard))
            {
                var paymentCommandType = (PaymentCommandType)modifiers[ModifierType.PaymentType];
                var acd = (IConfermaDetails)modifiers[ModifierType.ConfermaAlreadyDeployedCard];

                StringBuilder stringBuilder = new StringBuilder();

                string paymentType = GetPaymentType(paymentCommandType);

                // For an already deployed card, the guarantee prefix appears only for Deposit; any
                // other payment type starts directly with "/CI-".
                if (paymentCommandType == PaymentCommandType.Deposit)
                {
                    stringBuilder.Append(string.Format("/G-{0}CC", paymentType));
                }

                stringBuilder.Append(string.Format("/CI-{0}", acd.AccountId.Trim()));

                if (!string.IsNullOrWhiteSpace(acd.DeploymentId))
                {
                    stringBuilder.Append(string.Format("/PI-CF.{0}", acd.DeploymentId.Trim()));
                }

                if (!string.IsNullOrWhiteSpace(acd.EmailAddress))
                {
                    stringBuilder.Append(string.Format("/SN-{0}", acd.EmailAddress.Trim()));
                }

                if (!string.IsNullOrWhiteSpace(acd.HotelFaxNumber))
                {
                    stringBuilder.Append(string.Format("/FN-{0}", CleanStringOfNonDigits(acd.HotelFaxNumber)));
                }

                if (!string.IsNullOrWhiteSpace(acd.TravelerEmailAddress))
                {
                    stringBuilder.Append(string.Format("/TE-{0}", acd.TravelerEmailAddress.Trim()));
                }

                builder.Append(stringBuilder);

                if (!bookingInfo.FormOfPayment.HasValue)
                {
                    bookingInfo.FormOfPayment = FormOfPayment.ConfermaAlreadyDeployedCard;
                }
            }

            // remove command options that have been processed specifically hard-coded from modifiers collection
            modifiers.Remove(ModifierType.CreditCard);
            // Removal edits the caller's dictionary, so compiling the same booking info again
            // produces no payment segment.
            modifiers.Remove(ModifierType.AgencyGuarantee);
            modifiers.Remove(ModifierType.ConfermaNewDeployment);
            modifiers.Remove(ModifierType.ConfermaAlreadyDeployedCard);
            modifiers.Remove(ModifierType.PaymentType);

            // process remaining modifiers
            foreach (var modifierType in modifiers.Keys)
            {
                // Every key left here must exist in modifierCodes, or the indexer throws. Pairs
                // with an empty code or value are dropped: ExtraAdults 2 gives "/EX-2", while
                // ExtraAdults 0 gives nothing.
                var modifierValue = GetModifierValue(modifierType, modifiers[modifierType]);
                var modifierCode = modifierCodes[modifierType];

                if (!string.IsNullOrEmpty(modifierCode) && !string.IsNullOrEmpty(modifierValue))
                {
                    builder.Append(string.Format("{0}{1}", modifierCode, modifierValue));
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Deposit maps to "DEP". DepolySecurityCard and any other value give an empty string, so
        /// the guarantee reads "/G-CC...".
        /// </summary>
        private static string GetPaymentType(PaymentCommandType paymentType)
        {
            string returnValue = string.Empty;
            switch (paymentType)
            {
                case PaymentCommandType.DepolySecurityCard:
                    returnValue = string.Empty; // deploy does not have a payment type, only security card
                    break;
                case PaymentCommandType.Deposit:
                    returnValue = "DEP";
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// String modifiers pass through unchanged. Count modifiers must be boxed bytes, since the
        /// unboxing cast fails for any other type, and zero becomes empty so the segment is
        /// skipped. Address and unlisted types give an empty string.
        /// </summary>
        private static string GetModifierValue(ModifierType type, object value)
        {
            string result;

            if (type == ModifierType.Address)
            {
                result = string.Empty;
            }
            else
            {
                switch(type)
                { 
                    case ModifierType.CorporateDiscountId:
                    case ModifierType.FrequentFlyerId:
                    case ModifierType.FrequentGuestId:
                    case ModifierType.NameOverride:
                    case ModifierType.SpecialService:
                    case ModifierType.TourNumber:
                    case ModifierType.BookingSource:
                    case ModifierType.ArrivalInfo:
                    case ModifierType.AirportPickup:
                    case ModifierType.SpecialPrint:
                        result = (string)value;
                        break;
                    case ModifierType.AdultRollaway:
                    case ModifierType.ChildRollaway:
                    case ModifierType.ExtraAdults:
                    case ModifierType.ExtraChildren:
                    case ModifierType.InfantCrib:
                        var count = (byte)value;
                        result = count > 0 ? count.ToString() : string.Empty;
                        break;
                    default:
                        result = string.Empty;
                        break;
                }
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Null or empty input is returned unchanged; otherwise, for example, "+1 (555) 010-2000"
        /// becomes "15550102000".
        /// </summary>
        private string CleanStringOfNonDigits(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;

            return RegexNonDigits.Replace(s, string.Empty);
        }
    }
}
