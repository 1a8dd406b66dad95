/*
 * Card data holding number, holder and CVV in SecureString. CardType is System.Enum, so any enum
 * type can hold it, and ICreditCardsProvider maps it to and from codes.
 */
using System;
using System.Security;

namespace Fenvato.Core.Interfaces
{
    public interface ICreditCardDetails
    {
        Enum CardType { get; set; }
        Domain.PaymentCommandType? PaymentType { get; set; }
        SecureString CardNumber { get; set; }
        SecureString MaskedCardNumber { get; }
        SecureString HolderName { get; set; }
        DateTime ExpirationDate { get; set; }
        SecureString CvvCode { get; set; }
        string ExpirationDateText { get; }

        string ToString(bool shouldBeMasked, ICreditCardsProvider creditCardsProvider);
    }
}
