/*
 * Chooses a 16-pixel status icon for an install state. Success and error each get their own image,
 * and every other state, including None and any undefined value, gets a neutral image. The result
 * is therefore never null. Each call loads a new BitmapImage from a pack URI into the
 * application's resources. ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Fenvato.Marketplace.Updater.Enums;

namespace Fenvato.Marketplace.Updater.Converters
{
    public class InstallStateIconConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            BitmapImage retValue = null;
            var installState = (InstallStates) value;

            switch (installState)
            {
                case InstallStates.FinishedWithoutErrors:
                    retValue =
                        new BitmapImage(new Uri(
                            "pack://application:,,,/resources/icons-16-success.png", UriKind.Absolute));
                    break;

                case InstallStates.FinishedWithSomeErrors:
                    retValue =
                        new BitmapImage(new Uri(
                            "pack://application:,,,/resources/icons-16-error.png", UriKind.Absolute));


                    break;

                default:
                    retValue =
                        new BitmapImage(new Uri(
                            "pack://application:,,,/resources/icons-16-none.png", UriKind.Absolute));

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
