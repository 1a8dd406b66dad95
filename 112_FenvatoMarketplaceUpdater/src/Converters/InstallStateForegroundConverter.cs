/*
 * Picks the text brush for an install state: an opaque custom colour on clean success, red when
 * some errors occurred, and black otherwise. Each call builds a new SolidColorBrush rather than
 * reusing a shared one. The bound value must unbox to InstallStates. ConvertBack returns null, so
 * only one-way bindings make sense.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Fenvato.Marketplace.Updater.Enums;

namespace Fenvato.Marketplace.Updater.Converters
{
    public class InstallStateForegroundConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            var retValue = new SolidColorBrush(Colors.Black);
            var installState = (InstallStates) value;

            switch (installState)
            {
                case InstallStates.FinishedWithoutErrors:
                    retValue =
                        new SolidColorBrush(Color.FromArgb(255, 85, 162, 218));
                    break;

                case InstallStates.FinishedWithSomeErrors:
                    retValue =
                        new SolidColorBrush(Colors.Red);
                    break;

                default:
                    retValue =
                        new SolidColorBrush(Colors.Black);
                    break;
            }

            return retValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
