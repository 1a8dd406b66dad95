using System;
using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// This entity encapsulates the details related to cancel payment response.
    /// </summary>
    [Serializable]
    public class CancelPaymentInfo
    {
        /// <summary>
        /// Gets the amount paid.
        /// </summary>
        /// <value>Amount paid.</value>
        public Amount Amount { get; internal set; }

        /// <summary>
        /// Gets the type of payment.
        /// One of the following from <see cref="CancelPaymentType"/>
        /// </summary>
        /// <value>Type of the payment.</value>
        public CancelPaymentType? Type { get; internal set; }

        /// <summary>
        /// Gets the payment method.
        /// </summary>
        /// <value>Payment method.</value>
        public PaymentMethod PaymentMethod { get; internal set; }
    }
}
