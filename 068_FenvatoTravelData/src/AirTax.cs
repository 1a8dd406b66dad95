using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Air tax.
    /// </summary>
    public sealed class AirTax : IEquatable<AirTax>
    {
        #region Constructors

        /// <summary>
        /// AirTax constructor.
        /// </summary>
        public AirTax()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Equals still compares Amount alongside TaxAmount, so both values have to agree for two
        /// taxes to be equal.
        /// </summary>
        [Obsolete("Property Amount is now obsolete, please use the TaxAmount property instead.")]
        public double Amount { get; set; }

        /// <summary>
        /// Gets or sets the amount.  (N.B. A tax may be indicated to be of zero value, however such a value is not
        /// necessarily an indication that the specified tax in question is exempt.)
        /// </summary>
        public string TaxAmount { get; set; }

        /// <summary>
        /// Gets or sets the exempt.
        /// </summary>
        public bool Exempt { get; internal set; }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// TaxCurrency is not part of Equals.
        /// </summary>
        public string TaxCurrency { get; internal set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a value which indicates whether or not the specified object has the same value as the current object.
        /// </summary>
        /// <param name="other">The object to compare to the current object.</param>
        /// <returns>True if the specified object has the same value as the current object; otherwise false.</returns>
        public bool Equals(AirTax other)
        {
            // Validate parameters and state.
            if(other == null)
            {
                // GetHashCode is overridden to match this Equals.
                return false;
            }

            // Amount is a double, so it is compared with double.Equals, which treats NaN as equal
            // to NaN.
            return (other.Amount.Equals(Amount) && other.TaxAmount == TaxAmount && other.Code == Code && other.Exempt==Exempt && other.City==City);
        }

        /// <summary>
        /// Gets a value which indicates whether or not the specified object has the same value as the current object.
        /// </summary>
        /// <param name="obj">The object to compare to the current object.</param>
        /// <returns>True if the specified object has the same value as the current object; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            // Check for null.
            AirTax otherTax = obj as AirTax;

            if(otherTax == null)
            {
                // A null or a non-AirTax argument returns false here.
                return ReferenceEquals(this, obj);
            }

            // Use strongly-typed method.
            return Equals(otherTax);
        }

        /// <summary>
        /// Gets a hash code consistent with Equals.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + Amount.GetHashCode();
                hash = hash * 31 + (TaxAmount == null ? 0 : TaxAmount.GetHashCode());
                hash = hash * 31 + (Code == null ? 0 : Code.GetHashCode());
                hash = hash * 31 + Exempt.GetHashCode();
                hash = hash * 31 + (City == null ? 0 : City.GetHashCode());
                return hash;
            }
        }

        #endregion
    }
}
