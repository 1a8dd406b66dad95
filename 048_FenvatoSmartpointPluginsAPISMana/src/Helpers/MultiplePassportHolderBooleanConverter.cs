/*
 * Maps a passport holder code to a checkbox state for WPF binding, where only "H" counts as true.
 */
using System;
using System.Windows.Data;

namespace Fenvato.Smartpoint.Plugins.APISManager.Helpers
{
    public class MultiplePassportHolderBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString() == "H";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unchecked gives an empty string and checked gives "H"; text other than "True" or
            // "False" makes bool.Parse throw.
            if (!bool.Parse(value.ToString()))
            {
                return string.Empty;
            }
            else
            {
                return "H";
            }
        }
    }
}
