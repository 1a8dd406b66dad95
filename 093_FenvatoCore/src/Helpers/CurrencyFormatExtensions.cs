using System.Globalization;

namespace Fenvato.Core.Helpers
{
    /// <summary>
    /// Formats amounts as the terminal and rate displays show them.
    /// </summary>
    public static class CurrencyFormatExtensions
    {
        /// <summary>
        /// The amount with the currency's number of decimals and "." as separator, e.g. 125 with
        /// 2 decimals gives "125.00" and with 0 decimals "125".
        /// </summary>
        public static string ToCurrencyFormat(this double value, int decimalDigits)
        {
            return value.ToString("F" + (decimalDigits < 0 ? 0 : decimalDigits), CultureInfo.InvariantCulture);
        }
    }
}
