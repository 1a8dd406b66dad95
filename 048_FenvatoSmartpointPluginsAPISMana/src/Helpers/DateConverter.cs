/*
 * Converts between text dates written as day, three-letter month and year in the view model and
 * DateTime values in a WPF binding.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;

namespace Fenvato.Smartpoint.Plugins.APISManager.Helpers
{
    public class DateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object output = null;

            if (!string.IsNullOrEmpty(value.ToString()))
            {
                // The four-digit year pattern ddMMMyyyy is tried first, and ddMMMyy is the
                // fallback.
                if (!DateTime.TryParseExact(value.ToString(), "ddMMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateValue))
                {
                    DateTime.TryParseExact(value.ToString(), "ddMMMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateValue);
                }

                // If both patterns fail, dateValue keeps the default DateTime, and that value is
                // formatted instead of reporting an error.
                output = dateValue.ToString(CultureInfo.InvariantCulture);
            }

            return output;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var outpuString = string.Empty;
                if (value != null)
                {
                    // A value that is not a DateTime throws here, and the catch below returns
                    // today's date in the same format instead.
                    outpuString = ((DateTime)value).ToDDMMMYYYYFormatString();
                }

                return outpuString;
            }
            catch (Exception)
            {
                return DateTime.Today.ToDDMMMYYYYFormatString();
            }
        }
    }
}
