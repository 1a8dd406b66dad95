/*
 * Splits a price string such as "USD123.45" into a currency code and a number. When no code is
 * present, it falls back to parsing the string as a plain number.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Fenvato.Core.Helpers
{
	public static class PriceParser
	{
		public static KeyValuePair<string, double> ParsePrice(this string price)
		{
			// An unparsable string returns this default pair, whose key is null, unlike the empty
			// key used for null input.
			var keyValuePair = new KeyValuePair<string, double>();
			if (price != null)
			{
				// The pattern is unanchored and case-sensitive, so it takes the first run of
				// uppercase letters followed by digits and dots; "usd12" does not match.
				var match = PriceRegex.Match(price);
				if (match.Success)
				{
					var currencyCode = match.Groups[1].Value;
					var priceWithoutSymbol = match.Groups[2].Value;

					keyValuePair = new KeyValuePair<string, double>(currencyCode, double.Parse(priceWithoutSymbol, CultureInfo.InvariantCulture));
				}
				else
				{
					double result;
					if (double.TryParse(price, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
						keyValuePair = new KeyValuePair<string, double>(string.Empty, double.Parse(price, CultureInfo.InvariantCulture));
				}
			}
			else
			{
				keyValuePair = new KeyValuePair<string, double>(string.Empty, 0.0);
			}
			return keyValuePair;
		}

		private static readonly Regex PriceRegex = new Regex(@"([A-Z]+)([\d.]+)", RegexOptions.Compiled);
	}
}
