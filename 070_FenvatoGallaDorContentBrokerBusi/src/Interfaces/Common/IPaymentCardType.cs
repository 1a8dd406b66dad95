namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using Fenvato.Rail.RCH;
    using Models.Common;
    using Enums;

    /// <summary>
    /// Payment card data; holds card numbers and CVC, so take care when logging.
    /// </summary>
    public interface IPaymentCardType
    {
        /// <summary>
        /// (RCH 5.27.6.3) Billing address associated with the payment card.
        /// </summary>
        AddressInfo Address { get; set; }

        /// <summary>
        /// (RCH PaymentCardCode) Identifies the type of card.
        /// </summary>
        string CardCode { get; set; }

        /// <summary>
        /// (RCH) Name of the cardHolder
        /// </summary>
        string CardHolderName { get; set; }

        /// <summary>
        /// (RCH) Not documented in RCS
        /// </summary>
        string CardHolderRPH { get; set; }

        /// <summary>
        /// (RCH 5.27.6.4) Name of bank or other entity that issued the card.
        /// </summary>
        string CardIssuerName { get; set; }

        /// <summary>
        /// (RCH 5.27.6.1)
        /// Credit card number. The card number is encrypted in GetTickets responses. 
        /// In a synchronous shopping session, the card number will not be encrypted by 
        /// RCS and may be plain text. When a booking file is asynchronous, the client must 
        /// choose the full card number or masked card number in the GetBookings Request.
        /// </summary>
        string CardNumber { get; set; }

        /// <summary>
        /// (RCH 5.27.6.2) Card type indicator (e.g., debit, credit, bank benefit card or gift card).
        /// </summary>
        string CardType { get; set; }

        /// <summary>
        /// (RCH 5.27.6.7) Card start date
        /// </summary>
        string EffectiveDate { get; set; }

        /// <summary>
        /// (RCH 5.27.6.6) The end date of the payment card.
        /// </summary>
        string ExpireDate { get; set; }

        /// <summary>
        /// (RCH 5.27.6.8) Booleansed ExtendPaymInd
        /// </summary>
        bool? ExtendPaymentIndicator { get; set; }

        /// <summary>
        /// (RCH 5.27.6.1.1) Response only. Last 4 digits of the card number. When a booking file is asynchronous, the only 
        /// card payment information available is the masked Card Number. 
        /// </summary>
        string MaskedCardNumber { get; set; }

        /// <summary>
        /// (RCH 5.27.6.5) CVC code as a 3 digit number
        /// </summary>
        string SeriesCode { get; set; }
    }
}
