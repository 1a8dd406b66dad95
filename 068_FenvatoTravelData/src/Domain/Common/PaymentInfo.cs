#region Namespace Declarations

using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Provides details of a payment instrument used to pay for a ticketed reservation
    /// </summary>
    public class PaymentInfo
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="formOfPaymentReference">reference of form of payment used to pay for entire reservation</param>
        /// <param name="paymentType">paymentType</param>
        /// <param name="currencyCode">The currency code for the amount paid</param>
        /// <param name="value">the decimal value of the amount paid</param>
        /// <exception cref="System.ArgumentNullException">Raised when supplied argument is null.</exception>
        /// <exception cref="System.ArgumentException">Raised when supplied argument is empty.</exception>
        public PaymentInfo(string formOfPaymentReference, PaymentType paymentType, string currencyCode, decimal value)
        {
            // Both strings must be non-empty before the Amount is built from them.
            Verify.ArgumentIsNotNullOrEmpty("formOfPaymentReference", formOfPaymentReference);
            Verify.ArgumentIsNotNullOrEmpty("currencyCode", currencyCode);
            FormOfPaymentReference = formOfPaymentReference;
            PaymentType = paymentType;
            // An Amount is created from the currency and value. The value can be zero or negative,
            // since it is not range-checked here.
            Amount = new Amount(currencyCode, value);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="formOfPaymentReference">reference of form of payment used to pay for entire reservation</param>
        /// <param name="paymentType">paymentType</param>
        /// <param name="amount">Amount paid</param>
        /// <exception cref="System.ArgumentNullException">Raised when supplied argument is null.</exception>
        /// <exception cref="System.ArgumentException">Raised when supplied argument is empty.</exception>
        public PaymentInfo(string formOfPaymentReference, PaymentType paymentType, Amount amount)
        {
            Verify.ArgumentIsNotNullOrEmpty("formOfPaymentReference", formOfPaymentReference);
            // This overload takes a ready-made Amount, so it checks only that it is not null. The
            // currency inside it is not checked again.
            Verify.ArgumentIsNotNull("amount", amount);
            FormOfPaymentReference = formOfPaymentReference;
            PaymentType = paymentType;
            Amount = amount;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets Amount
        /// </summary>
        public Amount Amount { get; private set; }

        /// <summary>
        /// Gets or sets AmountType
        /// </summary>
        public string AmountType { get; internal set; }

        /// <summary>
        /// Gets or sets ApproximateAmount
        /// </summary>
        public Amount ApproximateAmount { get; internal set; }

        /// <summary>
        /// Gets or sets BookingTravelerReference
        /// If payment is per traveler, this is the Traveler Ref
        /// </summary>
        public string BookingTravelerReference { get; internal set; }

        /// <summary>
        /// Gets or sets FormOfPaymentReference
        /// </summary>
        public string FormOfPaymentReference { get; internal set; }

        /// <summary>
        /// Gets or sets Key
        /// Payment Ref, required only for v37 onwards
        /// </summary>
        public string Key { get; internal set; }

        /// <summary>
        /// Gets or sets Status
        /// </summary>
        public string Status { get; internal set; }

        /// <summary>
        /// Gets PaymentType
        /// </summary>
        public PaymentType PaymentType { get; private set; }
        #endregion
    }
}
