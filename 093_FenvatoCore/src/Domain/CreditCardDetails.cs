using System;
using System.Security;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A payment card; number, holder and CVV are kept as secure strings.
    /// </summary>
    public class CreditCardDetails : ICreditCardDetails
    {
        public Enum CardType { get; set; }
        public PaymentCommandType? PaymentType { get; set; }
        public SecureString CardNumber { get; set; }
        public SecureString HolderName { get; set; }
        public DateTime ExpirationDate { get; set; }
        public SecureString CvvCode { get; set; }

        /// <summary>The card number with all but its last digits masked.</summary>
        public SecureString MaskedCardNumber => CardNumber == null ? null : CreditCardHelper.MaskCardNumber(CardNumber);

        /// <summary>The expiry as month and two-digit year, for example "0525".</summary>
        public string ExpirationDateText => ExpirationDate.ToString("MMyy");

        /// <summary>
        /// The card as a terminal guarantee: "CC", the card code from the provider (else the card
        /// type's name), the number (masked when asked) and "EXP" with month and year.
        /// </summary>
        public string ToString(bool shouldBeMasked, ICreditCardsProvider creditCardsProvider)
        {
            var code = CardType == null ? string.Empty : creditCardsProvider?.GetCreditCardCode(CardType) ?? CardType.ToString();
            var number = (shouldBeMasked ? MaskedCardNumber : CardNumber)?.ToRegularString();
            return $"CC{code}{number}EXP{ExpirationDateText}";
        }
    }
}
