using System;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Represents tax details
    /// </summary>
    public class TaxDetailInfo : ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TaxDetailInfo"/> class.
        /// </summary>
        ///<param name="amount"></param>
        public TaxDetailInfo(Amount amount)
        {
            // The constructor guarantees Amount is not null, and the setter is private, so CopyTo
            // is the only other place that assigns it.
            Verify.ArgumentIsNotNull("amount", amount);
            this.Amount = amount;
        }

        /// <summary>
        /// Gets the amount.
        /// </summary>
        /// <value>
        /// The amount.
        /// </value>
        public Amount Amount { get; private set; }

        /// <summary>
        /// Gets the origin.
        /// </summary>
        /// <value>
        /// The origin.
        /// </value>
        public IataLocation Origin { get; internal set; }

        /// <summary>
        /// Gets the destination.
        /// </summary>
        /// <value>
        /// The destination.
        /// </value>
        public IataLocation Destination { get; internal set; }

        /// <summary>
        /// Gets the country code.
        /// </summary>
        /// <value>
        /// The country code.
        /// </value>
        public string CountryCode { get; internal set; }

        /// <summary>
        /// Gets the fare info reference.
        /// </summary>
        /// <value>
        /// The fare info reference.
        /// </value>
        public string FareInfoReference { get; internal set; }

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            TaxDetailInfo clone = (TaxDetailInfo)this.MemberwiseClone();
            this.CopyTo(clone);
            return clone;
        }

        /// <summary>
        /// Copy member data to the clone object.
        /// </summary>
        ///<param name="clone">The object to be cloned.</param>
        public void CopyTo(TaxDetailInfo clone)
        {
            // Origin and Destination are cloned. CountryCode and FareInfoReference are strings
            // already copied by MemberwiseClone.
            clone.Amount = this.Amount != null ? this.Amount.Clone() as Amount : null;
            clone.Origin = this.Origin != null ? this.Origin.Clone() as IataLocation : null;
            clone.Destination = this.Destination != null ? this.Destination.Clone() as IataLocation : null;
        }

        #endregion
    }
}
