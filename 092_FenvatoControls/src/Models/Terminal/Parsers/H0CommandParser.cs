using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Booking;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services.SearchParser.Worldspan;

namespace Fenvato.Controls.Models.Terminal.Parsers
{
    /// <summary>
    /// Parses and rewrites the Worldspan hotel booking entry H0: "H0", an optional rate line
    /// number and slash-separated options, one of which is the guarantee: a card
    /// (/G-CCVI4111111111111111EXP05-27, with DEP before CC for a deposit), an agency IATA number
    /// (/G-AGT12345678) or the bare /G-CC placeholder that the card of the booking file fills in.
    /// The options are those of the Worldspan booking entries (WorldspanBookingModifiersParser).
    /// </summary>
    public class H0CommandParser : IBookingCommandParser
    {
        private static readonly Regex CommandHeader = new Regex(@"^H0(\d+)?", RegexOptions.Compiled);

        /// <summary>An entry whose guarantee is the bare card placeholder, still waiting for the card.</summary>
        public static readonly Regex UpdateTerminalCommandPattern = new Regex(@"^H0(\d+)?.*/G-(DEP)?CC(\s*)$", RegexOptions.Compiled);

        private static readonly Regex[] OptionPatterns =
        {
            WorldspanBookingModifiersParser.PaymentDetailsRegex,
            WorldspanBookingModifiersParser.PnrPaymentRegex,
            WorldspanBookingModifiersParser.PaymentIataNumber,
            WorldspanBookingModifiersParser.NumberOfRoomsPattern,
            WorldspanBookingModifiersParser.FrequentGuestPattern,
            WorldspanBookingModifiersParser.CorporateDiscountPattern,
            WorldspanBookingModifiersParser.FrequentTravelerPattern,
            WorldspanBookingModifiersParser.ExtraAdultPattern,
            WorldspanBookingModifiersParser.ExtraChildPattern,
            WorldspanBookingModifiersParser.RollawayBedAdultPattern,
            WorldspanBookingModifiersParser.RollawayBedChildPattern,
            WorldspanBookingModifiersParser.CribPattern,
            WorldspanBookingModifiersParser.NameOverridePattern,
            WorldspanBookingModifiersParser.ServiceInformationPattern,
            WorldspanBookingModifiersParser.TourNumberPattern,
            WorldspanBookingModifiersParser.SpecialPrintPattern,
            WorldspanBookingModifiersParser.BookingSourcePattern,
            WorldspanBookingModifiersParser.ArrivalInfoPattern,
            WorldspanBookingModifiersParser.AirportPickupPattern
        };

        private readonly ICreditCardsProvider creditCardsProvider;
        private readonly WorldspanBookingModifiersParser modifiersParser = new WorldspanBookingModifiersParser();

        public H0CommandParser(ICreditCardsProvider creditCardsProvider)
        {
            this.creditCardsProvider = creditCardsProvider;
        }

        /// <summary>
        /// Valid with the header, a guarantee (a card, an IATA number or the card placeholder; a
        /// booking file with interactive word files gives the card itself, so then none is
        /// needed) and nothing left over once every known option is taken out.
        /// </summary>
        public static bool IsH0CommandValid(string commandText, bool hasInteractiveWordFiles)
        {
            string command = Normalize(commandText);
            if (!CommandHeader.IsMatch(command))
            {
                return false;
            }

            if (!HasGuarantee(command) && !hasInteractiveWordFiles)
            {
                return false;
            }

            return string.IsNullOrWhiteSpace(GetUnknownParameters(command));
        }

        /// <summary>
        /// A card typed in the entry must not have expired; without one, the card placeholder
        /// (the booking file's card) or a card in the booking preferences will do.
        /// </summary>
        public static bool IsCreditCardInfoValid(string commandText, IBookingPreferences bookingPreferences)
        {
            string command = Normalize(commandText);
            Match card = WorldspanBookingModifiersParser.PaymentDetailsRegex.Match(command);
            if (card.Success)
            {
                int month = int.Parse(card.Groups[4].Value.Replace("-", string.Empty));
                int year = 2000 + int.Parse(card.Groups[7].Value);
                return new DateTime(year, month, 1).AddMonths(1) > DateTime.Today;
            }

            if (WorldspanBookingModifiersParser.PnrPaymentRegex.IsMatch(command))
            {
                return true;
            }

            return bookingPreferences?.CreditCard != null;
        }

        public static bool IsPaymentIataNumber(string commandText)
        {
            return WorldspanBookingModifiersParser.PaymentIataNumber.IsMatch(Normalize(commandText));
        }

        /// <summary>
        /// Names the options that are not understood; null when there are none, or when what is
        /// left over is no slash option.
        /// </summary>
        public static string GetInvalidParametersMessage(string commandText)
        {
            string unknownParameters = GetUnknownParameters(Normalize(commandText));
            if (string.IsNullOrEmpty(unknownParameters) || !unknownParameters.StartsWith("/"))
            {
                return null;
            }

            return "UNSUPPORTED PARAMETER(S):" + unknownParameters;
        }

        public bool IsPnrDetailsCommandEntered(string commandText)
        {
            return IsH0CommandValid(commandText, false)
                   && WorldspanBookingModifiersParser.PnrPaymentRegex.IsMatch(Normalize(commandText));
        }

        /// <summary>Puts the booking file's card in place of the card placeholder, keeping DEP.</summary>
        public void UpdatePnrDetails(IBookingTerminalCommand command, IPnrDetails pnrDetails)
        {
            UpdatePnrDetails(command, pnrDetails.GetFormattedCreditCard(creditCardsProvider));
        }

        public void UpdatePnrDetails(IBookingTerminalCommand command, string pnrString)
        {
            Match placeholder = WorldspanBookingModifiersParser.PnrPaymentRegex.Match(Normalize(command.CommandText));
            string replacement = $"/G-{placeholder.Groups[1].Value}{pnrString}";
            command.Parameters = new Regex("/G-(DEP)?CC\\s*$").Replace(command.Parameters ?? string.Empty, replacement);
        }

        /// <summary>
        /// Appends the preferences as options (CD, FT, FG, the card guarantee, SI), written as in
        /// the INSIDE entry, whose options have the same form.
        /// </summary>
        public void SetBookingPreferences(IBookingTerminalCommand command, IBookingPreferences preferences)
        {
            new InsideCommandParser(creditCardsProvider).SetBookingPreferences(command, preferences);
        }

        /// <summary>
        /// Reads a valid entry into the booking: the guarantee, the number of rooms (one unless
        /// /N- gives it) and the options as booking modifiers; the booking's own modifiers fill in
        /// the options the entry leaves out. Null for an entry that is not valid.
        /// </summary>
        public IBookingInfo ParseCommand(string command, Dictionary<ModifierType, object> bookingModifiers = null)
        {
            string text = Normalize(command);
            return IsH0CommandValid(text, false) ? CreateBookingInfo(text, bookingModifiers) : null;
        }

        /// <summary>
        /// As ParseCommand; the entry needs no guarantee, as the card of the preferences stands
        /// in for a missing one, and the preferences fill in the frequent guest, corporate
        /// discount and frequent traveller numbers the entry leaves out.
        /// </summary>
        public IBookingInfo ParseCommandWithBookingPreferences(string command, IBookingPreferences preferences, Dictionary<ModifierType, object> bookingModifiers = null)
        {
            string text = Normalize(command);
            if (!IsH0CommandValid(text, true))
            {
                return null;
            }

            BookingInfo bookingInfo = CreateBookingInfo(text, bookingModifiers);
            ApplyBookingPreferences(bookingInfo, preferences);
            return bookingInfo;
        }

        /// <summary>
        /// Fills in from the preferences what the entry left out: the card when there is no form
        /// of payment, and the frequent guest, corporate discount and frequent traveller numbers.
        /// </summary>
        internal static void ApplyBookingPreferences(IBookingInfo bookingInfo, IBookingPreferences preferences)
        {
            if (preferences == null)
            {
                return;
            }

            if (bookingInfo.FormOfPayment == null && preferences.CreditCard != null)
            {
                bookingInfo.CreditCardDetails = preferences.CreditCard;
                bookingInfo.FormOfPayment = FormOfPayment.CreditCard;
                if (preferences.CreditCard is CreditCardDetails card)
                {
                    bookingInfo.Modifiers[ModifierType.CreditCard] = card;
                    bookingInfo.Modifiers[ModifierType.PaymentType] = bookingInfo.PaymentType;
                }
            }

            if (string.IsNullOrEmpty(bookingInfo.FrequentGuestNumber) && !string.IsNullOrWhiteSpace(preferences.FrequentGuestNumber))
            {
                bookingInfo.FrequentGuestNumber = preferences.FrequentGuestNumber;
                bookingInfo.Modifiers[ModifierType.FrequentGuestId] = preferences.FrequentGuestNumber;
            }

            if (string.IsNullOrEmpty(bookingInfo.CorporateDiscountNumber) && !string.IsNullOrWhiteSpace(preferences.CorporateDiscountNumber))
            {
                bookingInfo.CorporateDiscountNumber = preferences.CorporateDiscountNumber;
                bookingInfo.Modifiers[ModifierType.CorporateDiscountId] = preferences.CorporateDiscountNumber;
            }

            if (!bookingInfo.Modifiers.ContainsKey(ModifierType.FrequentFlyerId) && !string.IsNullOrWhiteSpace(preferences.FrequentTravellerNumber))
            {
                bookingInfo.Modifiers[ModifierType.FrequentFlyerId] = preferences.FrequentTravellerNumber;
            }
        }

        private BookingInfo CreateBookingInfo(string command, Dictionary<ModifierType, object> bookingModifiers)
        {
            Dictionary<ModifierType, object> modifiers = modifiersParser.ParseBookingModifiers(command);

            object value;
            var bookingInfo = new BookingInfo
            {
                RoomsAmount = modifiers.TryGetValue(ModifierType.NumberOfRooms, out value) ? (byte)value : 1,
                CreditCardDetails = modifiers.TryGetValue(ModifierType.CreditCard, out value) ? (ICreditCardDetails)value : null,
                PaymentType = modifiers.TryGetValue(ModifierType.PaymentType, out value)
                    ? (PaymentCommandType)value
                    : WorldspanBookingModifiersParser.ParsePaymentType(WorldspanBookingModifiersParser.PnrPaymentRegex.Match(command).Groups[1].Value),
                FrequentGuestNumber = modifiers.TryGetValue(ModifierType.FrequentGuestId, out value) ? (string)value : null,
                CorporateDiscountNumber = modifiers.TryGetValue(ModifierType.CorporateDiscountId, out value) ? (string)value : null,
                GuaranteeLine = CommandHeader.Replace(command, string.Empty).TrimStart('/'),
                FormOfPayment = modifiers.ContainsKey(ModifierType.CreditCard)
                    ? FormOfPayment.CreditCard
                    : modifiers.ContainsKey(ModifierType.AgencyGuarantee) ? FormOfPayment.AgencyGuarantee : (FormOfPayment?)null
            };

            // The number of rooms is a field of the booking, not an option of the booking entry.
            modifiers.Remove(ModifierType.NumberOfRooms);
            foreach (KeyValuePair<ModifierType, object> modifier in modifiers)
            {
                bookingInfo.Modifiers[modifier.Key] = modifier.Value;
            }

            if (bookingModifiers != null)
            {
                foreach (KeyValuePair<ModifierType, object> modifier in bookingModifiers.Where(m => !bookingInfo.Modifiers.ContainsKey(m.Key)))
                {
                    bookingInfo.Modifiers[modifier.Key] = modifier.Value;
                }
            }

            return bookingInfo;
        }

        private static bool HasGuarantee(string command)
        {
            return WorldspanBookingModifiersParser.PaymentDetailsRegex.IsMatch(command)
                   || WorldspanBookingModifiersParser.PnrPaymentRegex.IsMatch(command)
                   || WorldspanBookingModifiersParser.PaymentIataNumber.IsMatch(command);
        }

        /// <summary>Takes out the header and each known option once; what is left is not understood.</summary>
        private static string GetUnknownParameters(string command)
        {
            string rest = CommandHeader.Replace(command, string.Empty, 1);
            foreach (Regex pattern in OptionPatterns)
            {
                // The card pattern takes the slash after the card with it; it is put back.
                rest = pattern.Replace(rest, match => match.Value.EndsWith("/") && pattern == WorldspanBookingModifiersParser.PaymentDetailsRegex ? "/" : string.Empty, 1);
            }

            return rest.Trim() == "/" ? string.Empty : rest.Trim();
        }

        private static string Normalize(string commandText)
        {
            return (commandText ?? string.Empty).Trim().ToUpperInvariant();
        }
    }
}
