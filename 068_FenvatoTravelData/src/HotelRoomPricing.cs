using System;
using System.Globalization;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Specifies the rate for the room category and rules for the different validity perids.
    /// </summary>
    public sealed class HotelRoomPricing
    {
        /// <summary>
        /// Only code inside this library creates pricing entries.
        /// </summary>
        internal HotelRoomPricing()
        {
        }

        /// <summary>
        /// Gets the currency.
        /// </summary>
        /// <value>
        /// The currency.
        /// </value>
        public Currency Currency
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the amount.
        /// </summary>
        /// <value>
        /// The amount.
        /// </value>
        public double Amount
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the alternate currency.
        /// </summary>
        /// <value>
        /// The alternate currency.
        /// </value>
        public Currency AlternateCurrency
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the alternate currency amount.
        /// </summary>
        /// <value>
        /// The alternate currency amount.
        /// </value>
        public double AlternateCurrencyAmount
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets a value indicating the room rate type.
        /// </summary>
        /// <value>
        /// The type of the rate.
        /// </value>
        public HotelRateType RateType
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the number of nights pricing applies too. Only used with Convention rates.
        /// </summary>
        /// <value>
        /// The number of nights.
        /// </value>
        public int NumberOfNights
        {
            get; 
            internal set;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification="To string method outputs the rate type and its amount in a readable form.")]
        public override string ToString()
        {
            // Uses the invariant culture, so the amount always has a dot as the decimal separator,
            // for example "1234.5".
            return RateType.ToString() + ": " + Amount.ToString(NumberFormatInfo.InvariantInfo);
        }
    }
}
