using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Fenvato.Marketplace.Updater.Converters
{
    /// <summary>
    /// Converter for boolean to <see cref="System.Windows.Visibility"/> property
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts a boolean to a <see cref="System.Windows.Visibility"/> value
        /// </summary>
        /// <param name="value">a boolean</param>
        /// <param name="targetType">the target type.</param>
        /// <param name="parameter">any parameter.</param>
        /// <param name="culture">a culture.</param>
        /// <returns>a value indicating the element visibility.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // False maps to Collapsed rather than Hidden, so the element takes no layout space; a
            // non-boolean or null value throws.
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Returns the value unchanged.
        /// </summary>
        /// <param name="value">the value.</param>
        /// <param name="targetType">not used.</param>
        /// <param name="parameter">not used.</param>
        /// <param name="culture">not used.</param>
        /// <returns>the same value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // No conversion back to boolean is done; a Visibility value is returned to the source
            // as it is.
            return value;
        }
    }
}
