using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents a FareSurcharge
    /// </summary>
    public class FareSurcharge
    {
        /// <summary>
        /// Creates a new instance of a <see cref="FareSurcharge"/>
        /// </summary>
        /// <param name="amount">Surcharge Amount</param>
        /// <param name="type">Type of surcharge</param>
        public FareSurcharge(Amount amount, string type)
        {
            // Amount and Type are required at construction; the coupon, segment references and key
            // start null and are set only through internal setters.
            Verify.ArgumentIsNotNull("amount", amount);
            Verify.ArgumentIsNotNullOrEmpty("type", type);

            Amount = amount;
            Type = type;
        }

        /// <summary>
        /// Gets the Surcharge Amount
        /// </summary>
        public Amount Amount { get; private set; }

        /// <summary>
        /// Gets the Coupon Reference for which the surcharge applies
        /// </summary>
        public string CouponReference { get; internal set; }

        /// <summary>
        /// Gets the key which uniquely identifies the object within an AirPricingSolution
        /// </summary>
        public string Key { get; internal set; }

        /// <summary>
        /// Gets the Segment Reference for which the surcharge applies
        /// </summary>
        public string SegmentReference { get; internal set; }

        /// <summary>
        /// Gets the Surcharge type
        /// </summary>
        public string Type { get; private set; }
    }
}
