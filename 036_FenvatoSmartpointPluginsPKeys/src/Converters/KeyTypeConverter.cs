/*
 * Shows a PKeyType as its one-letter code through ToCode and passes any other value through
 * untouched; ConvertBack returns its input as is, so the code is never mapped back to a PKeyType.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Fenvato.Smartpoint.Plugins.PKeys.Helper;

namespace Fenvato.Smartpoint.Plugins.PKeys.Converters
{
    public class KeyTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is PKeyType))
            {
                return value;
            }

            return ((PKeyType)value).ToCode();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
