namespace Fenvato.Common.Controls.AncillaryServices.Converters
{
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Debug value converter for testing binding resource paths.
    /// </summary>
    public class DebugValueConverter : IValueConverter
    {
        /// <summary>When implemented in a derived class, converts a value. </summary>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // The value is returned unchanged, so a breakpoint placed here shows what the binding
            // delivers without altering it.
            return value;
        }

        /// <summary>When implemented in a derived class, converts a value. </summary>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // The same pass-through applies when the target writes back, so two-way bindings
            // behave as if no converter were set.
            return value;
        }
    }
}
