using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents an adjustment.
    /// </summary>
    public class Adjustment
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Adjustment"/> class.
        /// </summary>
        ///<param name="adjustedTotalPrice">Total price including adjustment,</param>
        ///<param name="approximateAdjustedTotaPrice">Approximate total price including adjustment.</param>
        ///<param name="amount"></param>
        public Adjustment(Amount adjustedTotalPrice, Amount approximateAdjustedTotaPrice, Amount amount)
            : this(adjustedTotalPrice, approximateAdjustedTotaPrice, amount, null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Adjustment"/> class.
        /// </summary>
        ///<param name="adjustedTotalPrice">Total price including adjustment,</param>
        ///<param name="approximateAdjustedTotaPrice">Approximate total price including adjustment.</param>
        ///<param name="percentage"></param>
        public Adjustment(Amount adjustedTotalPrice, Amount approximateAdjustedTotaPrice, float percentage)
            : this(adjustedTotalPrice, approximateAdjustedTotaPrice, null, percentage)
        { }

        /// <summary>
        /// Exactly one of amount or percentage is used. When the percentage is given, Amount stays
        /// null; otherwise the amount must not be null and Percentage stays 0.
        /// </summary>
        private Adjustment(Amount adjustedTotalPrice, Amount approximateAdjustedTotaPrice, Amount amount, float? percentage)
        {
            Verify.ArgumentIsNotNull("adjustedTotalPrice", adjustedTotalPrice);
            Verify.ArgumentIsNotNull("approximateAdjustedTotaPrice", approximateAdjustedTotaPrice);

            this.AdjustedTotalPrice = adjustedTotalPrice;
            this.ApproximateAdjustedTotaPrice = approximateAdjustedTotaPrice;

            if (percentage.HasValue)
            {
                // A percentage of 0 is still taken as the percentage form, because only HasValue
                // is checked.
                this.Percentage = percentage.Value;
            }
            else
            {
                Verify.ArgumentIsNotNull("amount", amount);
                this.Amount = amount;
            }
        }

        ///<summary>
        ///Total price including adjustment
        ///</summary>
        public Amount AdjustedTotalPrice { get; private set; }

        ///<summary>
        ///Amount
        ///</summary>
        public Amount Amount { get; private set; }

        ///<summary>
        ///Approximate total price including adjustment.
        ///</summary>
        public Amount ApproximateAdjustedTotaPrice { get; private set; }
        
        ///<summary>
        ///Passenger(s)
        ///</summary>
        public string BookingTravelerReference { get; internal set; }
        
        ///<summary>
        ///Percentage
        ///</summary>
        public float Percentage { get; private set; }
    }
}
