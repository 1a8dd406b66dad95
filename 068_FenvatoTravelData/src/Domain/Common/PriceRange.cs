using System;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Represents a price range.
    /// </summary>
    /// <remarks>
    /// Creates a new <see cref="PriceRange"/> object using the currency code and price supplied as input.
    /// </remarks>
    /// <param name="currencyCode">A three character string representing the currency.</param>
    /// <param name="price">The price.</param>
    public class PriceRange
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PriceRange"/> class.
        /// </summary>
        public PriceRange(string currencyCode, decimal price)
        {
            // Null or empty is rejected before the format check. ValidateCurrencyCode reports a
            // failure as a message, and it is turned into an ArgumentException here.
            Verify.ArgumentIsNotNullOrEmpty("currencyCode", currencyCode);

            string returnMessage = ValidationHelper.ValidateCurrencyCode(currencyCode);
            if (!string.IsNullOrEmpty(returnMessage))
            {
                throw new ArgumentException(returnMessage);
            }

            this.CurrencyCode = currencyCode;
            // The single-price form sets only Start, so End stays null.
            this.Start = price;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PriceRange"/> class.
        /// </summary>
        ///<param name="currencyCode">Specifies the currency in which the price is to be represented (e.g., "EUR"). This field is always uppercase.</param>
        public PriceRange(string currencyCode, decimal? start, decimal? end)
        {
            Verify.ArgumentIsNotNullOrEmpty("currencyCode", currencyCode);

            string returnMessage = ValidationHelper.ValidateCurrencyCode(currencyCode);
            if (!string.IsNullOrEmpty(returnMessage))
            {
                throw new ArgumentException(returnMessage);
            }

            this.CurrencyCode = currencyCode;
            // Either bound may be null. No check is made that start is less than or equal to end.
            this.Start = start;
            this.End = end;
        }

        /// <summary>
        /// Gets the currency code.
        /// </summary>
        /// <value>
        /// The currency code.
        /// </value>
        public String CurrencyCode { get; private set; }

        /// <summary>
        /// Gets the start price.
        /// </summary>
        /// <value>
        /// The start price.
        /// </value>
        public Decimal? Start { get; private set; }

        /// <summary>
        /// Gets the end price.
        /// </summary>
        /// <value>
        /// The end price.
        /// </value>
        public Decimal? End { get; private set; }

        /// <summary>
        /// Gets a boolean value indicating whether the currency is the default currency.
        /// </summary>
        /// <value>
        /// A boolean value indicating whether the currency is the default currency.
        /// </value>
        public Boolean? IsDefaultCurrency { get; internal set; }
    }
}
