/*
 * Joins the bound name parts into one display string for a WPF multi-binding, and works one way
 * only.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Fenvato.Smartpoint.Plugins.APISManager.Helpers
{
    public class PassengerNameConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Parts are joined in binding order, so "SMITH" and "JOHN" give "SMITH, JOHN".
            return string.Join(", ", values);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Edits cannot be written back, so the binding must be one-way.
            throw new NotSupportedException();
        }
    }
}
