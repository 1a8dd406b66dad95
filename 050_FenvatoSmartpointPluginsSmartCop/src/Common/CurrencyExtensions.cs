using System.Globalization;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Common
{
    /// <summary>
    /// Amounts as the copy grids show them.
    /// </summary>
    public static class CurrencyExtensions
    {
        /// <summary>
        /// Writes <paramref name="amount"/> with <paramref name="decimalPlaces"/> decimals and
        /// thousands separators, e.g. 1234.5 with 2 decimals gives "1,234.50".
        /// </summary>
        public static string ToCurrencyFormat(this double amount, int decimalPlaces)
        {
            return amount.ToString("N" + decimalPlaces.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentCulture);
        }
    }
}
