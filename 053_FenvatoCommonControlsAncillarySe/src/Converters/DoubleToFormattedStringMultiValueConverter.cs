using System;
using System.Globalization;
using System.Windows.Data;

namespace Fenvato.Common.Controls.AncillaryServices.Converters
{
    /// <summary>
    /// A converter to combine the double value which represents money and a bool value indicating whether the text needs to be displayed
    /// </summary>
    public class DoubleToFormattedStringMultiValueConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// Combines the given values
        /// </summary>
        /// <param name="values">An array of values the need to be combined. value[0] is double value and value[1] is bool value.</param>
        /// <param name="targetType">The type of binding target property</param>
        /// <param name="parameter">The converter parameter.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>The formatted amount, or an empty string when the text is not to be displayed.
        /// </returns>
        public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
        {
            // Ex: "000,000.#" would mean that numbers over a thousand have commas "1,000.5" and up to 20 number digits with no decimals
            //"000,000.00" shows at least "000,000.00" and rounds to 2 decimal places
            string formatString = parameter == null ? "0:###,###,###,##0.00" : (string)parameter;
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
            
            double value = values.Length > 0 && values[0] is double ? (double)values[0] : 0;
            return values.Length > 1 && values[1] is bool && (bool)values[1] ? string.Format( culture, "{" + formatString + "}", value ) : string.Empty;
        }

        /// <summary>
        /// Converts back the value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param><param name="targetTypes">The types to convert back to.</param><param name="parameter">The converter parameter to use.</param><param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// An empty array
        /// </returns>
        public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
        {
            return new object[] { };
        }
        #endregion
    }
}
