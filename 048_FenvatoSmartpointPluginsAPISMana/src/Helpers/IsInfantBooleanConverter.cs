/*
 * Maps a passenger type code to a checkbox state for WPF binding, where only "I" counts as true.
 */
using System;
using System.Windows.Data;

namespace Fenvato.Smartpoint.Plugins.APISManager.Helpers
{
    public class IsInfantBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString() == "I";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unchecked gives an empty string and checked gives "I"; a value that is not "True" or
            // "False" makes bool.Parse throw.
            if (!bool.Parse(value.ToString()))
            {
                return string.Empty;
            }
            else
            {
                return "I";
            }
        }
    }
}
