/*
 * Turns an InstallStates value into a result message. FinishedWithoutErrors gives the success
 * resource, FinishedWithSomeErrors gives the error resource, and every other state gives an empty
 * string, so the message stays blank while work is running. The conversion is one-way and
 * ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Fenvato.Marketplace.Updater.Enums;

namespace Fenvato.Marketplace.Updater.Converters
{
    public class InstallStateFinishedConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            var retValue = string.Empty;
            var installState = (InstallStates) value;

            switch (installState)
            {
                case InstallStates.FinishedWithoutErrors:
                    retValue = Properties.Resources.UPDATE_SUCCESS;
                    break;

                case InstallStates.FinishedWithSomeErrors:
                    retValue = Properties.Resources.UPDATE_ERROR;
                    break;

                default:
                    // Covers None and all in-progress states, including Uninstalling.
                    retValue = string.Empty;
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
