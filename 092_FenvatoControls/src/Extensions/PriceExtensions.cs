using System.Globalization;
using System.Text.RegularExpressions;
using Fenvato.Controls.Models.Entities;

namespace Fenvato.Controls.Extensions
{
    public static class PriceExtensions
    {
        /// <summary>A price as the hotel services give it: the currency code, then the amount, as in "USD125.50".</summary>
        private static readonly Regex PricePattern = new Regex(@"^\s*(?<currency>[A-Za-z]*)\s*(?<amount>[0-9]+(\.[0-9]+)?)\s*$", RegexOptions.Compiled);

        /// <summary>
        /// Reads a price text into a price; an empty text, or one that is no price, gives null.
        /// </summary>
        public static Price FormatPrice(this string price)
        {
            if (string.IsNullOrWhiteSpace(price))
            {
                return null;
            }

            Match match = PricePattern.Match(price);
            double amount;
            if (!match.Success || !double.TryParse(match.Groups["amount"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out amount))
            {
                return null;
            }

            return new Price(amount, match.Groups["currency"].Value);
        }
    }
}
