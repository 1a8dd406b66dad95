/*
 * Shows an element only when the install finished with some errors and hides it in every other
 * state. Hidden is used instead of Collapsed, so the element still takes up layout space while
 * invisible. ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Fenvato.Marketplace.Updater.Enums;

namespace Fenvato.Marketplace.Updater.Converters
{
    public class InstallStateToCloseVisibleConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            var retValue = Visibility.Hidden;
            var installState = (InstallStates) value;

            if (installState == InstallStates.FinishedWithSomeErrors)
            {
                retValue = Visibility.Visible;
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
