using System;
using System.Globalization;
using System.Windows.Data;

namespace Fenvato.Common.Controls.AncillaryServices.Converters
{
    /// <summary>
    /// A converter class to provide formatted conversion from double value which represents a quantity of money to text
    /// </summary>
    public class DoubleToFormattedStringConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <param name="value">The value produced by the binding source.</param><param name="targetType">The type of the binding target property.</param><param name="parameter">The converter parameter to use.</param><param name="culture">The culture to use in the converter.</param>
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            // Ex: "000,000.#" would mean that numbers over a thousand have commas "1,000.5" and up to 20 number digits with no decimals
            //"000,000.00" shows at least "000,000.00" and rounds to 2 decimal places
            string formatString = parameter == null ? "0:###,###,###,##0.00" : (string)parameter;
            // Drops everything from the first "." so the currency's DecimalDigits, not the
            // parameter, decide the decimals. Example: the default "0:###,###,###,##0.00" with 2
            // digits ends as "0:###,###,###,##0.00" again.
            int decimalLocation = formatString.IndexOf( ".", StringComparison.Ordinal );
            if ( decimalLocation != -1 )
            {
                formatString = formatString.Substring( 0, decimalLocation );
            }

            if ( ApplicationManager.Currency.DecimalDigits > 0 )
            {
                // This gives us the amount of decimal digits
                formatString += ".";
                formatString = formatString.PadRight( formatString.Length + ApplicationManager.Currency.DecimalDigits, '0' );
            }

            double dblValue = (double)value;
            // NaN shows as empty text rather than a NaN symbol.
            if (Double.IsNaN(dblValue)) return string.Empty;
            // The culture decides the separators. Example: 1234567.891 with 2 digits gives
            // "1,234,567.89" under an English culture.
            return string.Format( culture, "{" + formatString + "}", dblValue );
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <param name="value">The value that is produced by the binding target.</param><param name="targetType">The type to convert to.</param><param name="parameter">The converter parameter to use.</param><param name="culture">The culture to use in the converter.</param>
        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            return value;
        }
    }
}
