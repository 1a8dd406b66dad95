using System;
using System.Globalization;
using System.Windows;
using System.Windows.Threading;

namespace Fenvato.Common.Controls.AncillaryServices
{
    /// <summary>
    /// Provides extension methods for the <see langword="Ancillary"/> controls.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Represents the US culture.
        /// </summary>
        private static readonly CultureInfo UsCulture = CultureInfo.GetCultureInfo("en-US");

        /// <summary>
        /// Forces repaint of the <paramref name="uiElement"/>
        /// </summary>
        /// <param name="uiElement">The element to repaint.</param>
        public static void Refresh(this UIElement uiElement)
        {
            if (uiElement == null)
                throw new ArgumentNullException("uiElement");
            // Invoking an empty delegate at Render priority blocks until pending work at that
            // priority and above has run, forcing a repaint.
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }

        private static readonly Action EmptyDelegate = delegate { };

        /// <summary>
        /// Formats the <paramref name="amount"/> based on <paramref name="currency"/>. <para/>
        /// If currency is null then 2 decimal by default is used.
        /// </summary>
        /// <param name="amount">The amount to format.</param>
        /// <param name="currency">Instance of <see cref="Currency"/>. Format will come from the currency.</param>
        public static string ToCurrencyFormat(this double amount, Currency currency)
        {
            if (currency == null)
            {
                // Fixed culture keeps a dot as the decimal separator regardless of the machine
                // locale; e.g. 12.5 gives "12.50".
                return amount.ToString("0.00", UsCulture);
            }
            string formatString = GetFormatString(currency.DecimalDigits);
            return amount.ToString(formatString, UsCulture);
        }

        /// <summary>
        /// Returns the string to be used in the specified format.
        /// </summary>
        /// <param name="decimalDigits">Specifies the number of digits in the decimal part of the amount. </param>
        private static string GetFormatString(int decimalDigits)
        {
            if (decimalDigits <= 0)
            {
                // Zero or negative digits yield a whole number; e.g. 12.6 formats as "13".
                return "0";
            }
            // Builds one zero per digit; e.g. 3 gives "0.000".
            return string.Format(UsCulture, "0.{0}", new string('0', decimalDigits));
        }
    }
}
