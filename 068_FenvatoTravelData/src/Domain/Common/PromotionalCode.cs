using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// The promotional code value object.
    /// </summary>
    public class PromotionalCode : Code
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PromotionalCode"/> class.
        /// </summary>
        ///<param name="providerCode"></param>
        ///<param name="supplierCode"></param>
        ///<param name="value"></param>
        private PromotionalCode(string providerCode, string supplierCode, string value)
            : base(providerCode, supplierCode, value)
        { }

        /// <summary>
        /// Creates the promotional code.
        /// </summary>
        /// <param name="providerCode">The provider code.</param>
        /// <param name="supplierCode">The supplier code.</param>
        /// <param name="value">The value.</param>
        /// <returns>PromotionalCode, representing the promotional code.</returns>
        public static PromotionalCode CreatePromotionalCode(string providerCode, string supplierCode, string value)
        {
            Verify.ArgumentIsNotNullOrEmpty("value", value);

            return new PromotionalCode(providerCode, supplierCode, value);
        }
    }
}
