/*
 * Converts a boolean binding value to a WPF Visibility and back; null passes through as null in
 * both directions.
 */
using System.Windows;
using System.Windows.Data;

namespace Fenvato.Common.Controls.AncillaryServices.Converters
{
    /// <summary>
    /// Converts a boolean to a visibility.
    /// </summary>
    /// <remarks>
    /// Optional <code>HideWithNull</code> parameter, otherwise the default is <code>Visibility.Collapsed</code>.
    /// </remarks>
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // Any non-null value that is not a bool throws here.
            var valueAsBool = (bool)value;

            if (valueAsBool)
            {
                return Visibility.Visible;
            }

            // TryParse resets valueAsBool to false on failure, so a missing or unparsable
            // parameter gives Collapsed; a parameter of "True" gives Hidden.
            bool.TryParse(parameter as string, out valueAsBool);
            return valueAsBool ? Visibility.Hidden : Visibility.Collapsed;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // Both Hidden and Collapsed map back to false.
            return ((Visibility)value).Equals(Visibility.Visible);
        }
    }
}
