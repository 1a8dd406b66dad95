using System;
using System.Globalization;
using System.Windows.Data;

namespace Fenvato.Common.Controls.AncillaryServices.Converters
{
    /// <summary>
    /// A converter class to provide formatted conversion from double value which represents a quantity of money to text
    /// </summary>
    public class DoubleCurrencyToFormattedStringConverter : IValueConverter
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
            string formatString = parameter == null ? "0:#########0.00" : (string)parameter;
            // Everything from the first "." onward is dropped, so any decimals in the parameter
            // are replaced by the currency's DecimalDigits. Example: "0:#,##0.#" with 2 digits
            // becomes "0:#,##0.00".
            int decimalLocation = formatString.IndexOf( ".", StringComparison.Ordinal );
            if ( decimalLocation != -1 )
            {
                formatString = formatString.Substring( 0, decimalLocation );
            }

            // With zero decimal digits no "." is appended, so amounts round to whole units.
            if ( ApplicationManager.Currency.DecimalDigits > 0 )
            {
                // This gives us the amount of decimal digits
                formatString += ".";
                formatString = formatString.PadRight( formatString.Length + ApplicationManager.Currency.DecimalDigits, '0' );
            }
 
            // The value must be a boxed double; any other type, or null, throws on this cast.
            double dblValue = (double)value;
            // The parameter must start with "0:" because it is spliced into a format item for
            // argument 0. Argument 1 is the currency code, placed after a space, as in "1234.50 "
            // plus the code.
            return string.Format( culture, "{" + formatString + "} {1}", dblValue, ApplicationManager.Currency.Code);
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
