using System;
using System.Globalization;
using System.Windows.Data;

namespace Fenvato.Common.Controls.AncillaryServices.Converters
{
    /// <summary>
    /// A converter class to provide a bool value indicating whether a numeric value is less than zero or not
    /// </summary>
    public class IsNumberLessThanZeroConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <param name="value">The value produced by the binding source.</param><param name="targetType">The type of the binding target property.</param><param name="parameter">The converter parameter to use. Set to true to indicate that the value could be zero as well.</param><param name="culture">The culture to use in the converter.</param>
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            bool onOrLess;
            // Only the string "true" makes zero count as a match. A boxed bool, null or any other
            // text is treated as false.
            if ( !bool.TryParse( parameter as string, out onOrLess ) )
            {
                onOrLess = false;
            }
            // Only double, decimal and int are checked. Every other type, and null, yields false
            // even when zero is allowed.
            if ( value is double )
            {
                // Math.Sign throws ArithmeticException for double.NaN.
                return onOrLess ? Math.Sign( (double)value ) <= 0 : Math.Sign( (double)value ) < 0;
            }
            if ( value is decimal )
            {
                return onOrLess ? Math.Sign( (decimal)value ) <= 0 : Math.Sign( (decimal)value ) < 0;
            }
            if ( value is int )
            {
                return onOrLess ? Math.Sign( (int)value ) <= 0 : Math.Sign( (int)value ) < 0;
            }
            return false;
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
