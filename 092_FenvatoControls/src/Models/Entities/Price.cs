/*
 * Holds a nullable price and an upper-cased currency code and formats them for display.
 */
using System;
using System.Globalization;

namespace Fenvato.Controls.Models.Entities
{
    public class Price
    {
        /// <summary>
        /// Shown instead of an amount when there is no usable price.
        /// </summary>
        private const string NoRatesSign = "—";

        public Price(double? value, string currency)
        {
            Value = value;
            // A null or empty currency leaves Currency null; otherwise it is upper-cased using the
            // current culture.
            if (!string.IsNullOrEmpty(currency))
            {
                Currency = currency.ToUpper();
            }
        }

        public string Currency { get; }

        public string DisplayPrice
        {
            get
            {
                // Null and zero both display the dash.
                if (Value == null || Value == 0)
                {
                    return NoRatesSign;
                }

                // Uses two decimals in the invariant culture; e.g. 1234.5 and "usd" give "1234.50
                // USD", and a null currency leaves a trailing space.
                return string.Format("{0} {1}",
                    Value.Value.ToString("0.00", CultureInfo.InvariantCulture),
                    Currency);
            }
        }

        public double? Value { get; set; }
    }
}
