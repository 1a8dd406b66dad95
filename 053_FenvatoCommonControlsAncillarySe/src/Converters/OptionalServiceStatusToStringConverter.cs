using System;
using System.Globalization;
using System.Windows.Data;
using Fenvato.Common.Controls.AncillaryServices.Properties;

namespace Fenvato.Common.Controls.AncillaryServices.Converters
{
    /// <summary>
    /// A converter class to convert OptionalServiceStatus to String
    /// </summary>
    public class OptionalServiceStatusToStringConverter : IValueConverter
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
            // Unboxing null here throws. The value must be a boxed OptionalServiceStatus.
            switch ( (OptionalServiceStatus)value )
            {
                // Texts come from the resource class, so the culture argument of this method is
                // not consulted.
                case OptionalServiceStatus.None:
                    return Resources.StatusNone;
                case OptionalServiceStatus.Selected:
                    return Resources.StatusSelected;
                case OptionalServiceStatus.Submitted:
                    return Resources.StatusSubmitted;
                case OptionalServiceStatus.Rejected:
                    return Resources.StatusRejected;
                case OptionalServiceStatus.Offered:
                    return Resources.StatusOffered;
                case OptionalServiceStatus.Confirmed:
                    return Resources.StatusConfirmed;
                case OptionalServiceStatus.Cancelled:
                    return Resources.StatusCancelled;
                case OptionalServiceStatus.Fulfilled:
                    return Resources.StatusFulfilled;
                // Numeric values outside the declared members map to an empty string.
                default:
                    return string.Empty;
            }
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
            // Returns the display text unchanged, so a two-way binding would pass a string back to
            // the source.
            return value;
        }
    }
}
