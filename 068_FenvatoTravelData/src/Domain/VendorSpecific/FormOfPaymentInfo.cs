using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Represents information about an accepted form of payment
    /// </summary>
    /// <remarks>
    /// FormOfPaymentInfo is restricted to Construct since there is no external surface support for it
    /// </remarks>
    public class FormOfPaymentInfo
    {
        /// <summary>
        /// Create a new FormOfPaymentInfo with the specified payment type code
        /// </summary>
        /// <param name="paymentTypeCode">Code that represents the type of payment</param>
        public FormOfPaymentInfo(string paymentTypeCode) : this(paymentTypeCode, null) {}

        /// <summary>
        /// Create a new FormOfPaymentInfo with the specified payment type code and fees apply
        /// </summary>
        /// <param name="paymentTypeCode">Code that represents the type of payment</param>
        /// <param name="paymentFeesApply">
        /// Determines if fees may apply when using this payment for booking. Fee amounts would be available during a check
        /// rules pricing call, if the airline requires fees be paid using a charge card.
        /// </param>
        public FormOfPaymentInfo(string paymentTypeCode, bool? paymentFeesApply)
        {
            // The single-argument constructor passes null for fees, meaning not stated rather than
            // false.
            Verify.ArgumentIsNotNullOrEmpty("paymentTypeCode", paymentTypeCode);
            PaymentTypeCode = paymentTypeCode;
            PaymentFeesApply = paymentFeesApply;
        }

        /// <summary>
        /// Determines if fees may apply when using this payment for booking. Fee amounts would be available during a check
        /// rules pricing call, if the airline requires fees be paid using a charge card
        /// </summary> 
        public bool? PaymentFeesApply { get; internal set; }

        /// <summary>
        /// Code that represents the type of payment
        /// </summary>
        public string PaymentTypeCode { get; private set; }
    }
}
