using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain.Pnr
{
    /// <summary>
    /// The parts of the open PNR that hotel booking reuses: passengers, remarks, phones, addresses,
    /// frequent traveller cards and the form of payment.
    /// </summary>
    public class PnrDetails : IPnrDetails
    {
        /// <summary>
        /// A card written as in a form of payment: "CC", the two-letter card code, the number,
        /// then the expiry as MMyy, e.g. "CCVI4111111111111111EXP1227" or "CCVI4111111111111111/1227".
        /// </summary>
        private static readonly Regex CreditCardPattern =
            new Regex(@"CC(?<cardType>[A-Z]{2})(?<cardNumber>\d{12,19})\D{0,4}(?<expiration>\d{4})", RegexOptions.Compiled);

        /// <summary>
        /// A corporate discount remark: the chain (or brand) code and the code, e.g. "HH/CD-ABC123"
        /// or "HH CD ABC123".
        /// </summary>
        private static readonly Regex CorporateDiscountPattern =
            new Regex(@"^(?<vendor>[A-Z0-9]{2})\s*[/ ]\s*CD[- ]?(?<code>\S+)", RegexOptions.Compiled);

        /// <summary>
        /// A frequent guest remark: the chain (or brand) code and the number, e.g. "HH/FG-12345".
        /// </summary>
        private static readonly Regex FrequentGuestPattern =
            new Regex(@"^(?<vendor>[A-Z0-9]{2})\s*[/ ]\s*FG[- ]?(?<number>\S+)", RegexOptions.Compiled);

        public List<PnrRemark> Remarks { get; set; }
        public List<FrequentFlyerCard> FrequentFlyerCards { get; set; }
        public List<PnrEmail> EmailAddresses { get; set; }
        public List<PnrPhoneNumber> PhoneNumbers { get; set; }
        public PnrAddress CustomerAddress { get; set; }
        public PnrAddress DeliveryAddress { get; set; }
        public TicketingIssue TicketingIssue { get; set; }
        public PaymentInfo PaymentInfo { get; set; }
        public bool HasCreditCardDetails => PaymentInfo?.CreditCard != null;
        public List<string> BusinessFileNames { get; set; }
        public List<string> PassengerInfoStrings { get; set; }
        public bool IsOnePData { get; set; }
        public Func<string, string> GetPnrDetailsByCustomCommandFunc { get; set; }
        public List<string> PersonalFileNames { get; set; }
        public bool HasInteractiveWordFiles { get; set; }
        public List<PnrPassenger> Passengers { get; set; }
        public List<string> ItineraryData { get; set; }

        /// <summary>
        /// The payment part of a booking entry: the card for card payments (masked as the PNR
        /// asks), the payment kind's code before it for a deposit or guarantee.
        /// </summary>
        public string FormatPnrCommand(PaymentCommandType payment, ICreditCardsProvider creditCardsProvider)
        {
            var card = GetFormattedCreditCard(creditCardsProvider);
            switch (payment)
            {
                case PaymentCommandType.Guarantee:
                case PaymentCommandType.Deposit:
                    return payment.ToDescriptionString(useOriginalCase: true).Trim() + card;
                default:
                    return card;
            }
        }

        /// <summary>
        /// Runs the command through the terminal the PNR came from; its reply lines, or an empty
        /// list when there is no terminal to ask.
        /// </summary>
        public List<string> GetPnrDetailsByCustomCommand(string command)
        {
            var reply = GetPnrDetailsByCustomCommandFunc?.Invoke(command);
            return reply == null
                ? new List<string>()
                : reply.Split(new[] { "\r\n", "\n", "|" }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// Cards written in the remarks, in remark order; a card code the provider does not know
        /// leaves the card type unset.
        /// </summary>
        public List<ICreditCardDetails> GetCreditCardsFromRemarks(ICreditCardsProvider creditCardsProvider)
        {
            var cards = new List<ICreditCardDetails>();
            foreach (var remark in Remarks ?? new List<PnrRemark>())
            {
                var match = CreditCardPattern.Match(remark.Text ?? string.Empty);
                if (!match.Success ||
                    !DateTime.TryParseExact(match.Groups["expiration"].Value, "MMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var expiration))
                {
                    continue;
                }

                cards.Add(new CreditCardDetails
                {
                    CardType = creditCardsProvider?.GetCreditCardType(match.Groups["cardType"].Value),
                    CardNumber = match.Groups["cardNumber"].Value.ToSecureString(),
                    ExpirationDate = expiration
                });
            }

            return cards;
        }

        public ICreditCardDetails GetGreditCardFromFop()
        {
            return PaymentInfo?.CreditCard;
        }

        /// <summary>
        /// Codes of the corporate discount remarks written for the chain or its brand.
        /// </summary>
        public List<string> CoprorateDiscountCodesByHotelChain(string hotelChain, string hotelBrand)
        {
            return FromRemarks(CorporateDiscountPattern, "code", hotelChain, hotelBrand);
        }

        /// <summary>
        /// Frequent guest numbers for the chain or its brand: those of the frequent traveller cards
        /// of that vendor, then those written in remarks.
        /// </summary>
        public List<string> GetFrequetGuestNumbersForHotelChain(string hotelChain, string hotelBrand)
        {
            var cards = (FrequentFlyerCards ?? new List<FrequentFlyerCard>())
                .Where(c => IsVendor(c.AirlineCode, hotelChain, hotelBrand))
                .Select(c => c.CardNumber);

            return cards
                .Concat(FromRemarks(FrequentGuestPattern, "number", hotelChain, hotelBrand))
                .Where(n => !string.IsNullOrWhiteSpace(n))
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// The form of payment card as written in a booking entry; empty without a card.
        /// </summary>
        public string GetFormattedCreditCard(ICreditCardsProvider creditCardsProvider)
        {
            return PaymentInfo?.CreditCard?.ToString(PaymentInfo.CreditCardShouldBeMasked, creditCardsProvider) ?? string.Empty;
        }

        private List<string> FromRemarks(Regex pattern, string group, string hotelChain, string hotelBrand)
        {
            return (Remarks ?? new List<PnrRemark>())
                .Select(r => pattern.Match((r.Text ?? string.Empty).Trim()))
                .Where(m => m.Success && IsVendor(m.Groups["vendor"].Value, hotelChain, hotelBrand))
                .Select(m => m.Groups[group].Value)
                .Distinct()
                .ToList();
        }

        private static bool IsVendor(string vendor, string hotelChain, string hotelBrand)
        {
            return !string.IsNullOrEmpty(vendor) &&
                   (string.Equals(vendor, hotelChain, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(vendor, hotelBrand, StringComparison.OrdinalIgnoreCase));
        }
    }
}
