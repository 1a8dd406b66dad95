using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain.Pnr
{
    /// <summary>
    /// The form of payment of the reservation: a credit card, or the stored payment text for
    /// other payment types.
    /// </summary>
    public class PaymentInfo
    {
        public PaymentType PaymentType { get; set; }
        public ICreditCardDetails CreditCard { get; set; }
        public string PaymentData { get; set; }
        public bool CreditCardShouldBeMasked { get; set; }
    }
}
