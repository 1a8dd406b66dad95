/*
 * Turns an InstallStates value into a localized progress caption from the project's string
 * resources, for a one-way WPF binding. Convert unboxes the bound value and picks a resource by
 * state. Any state without a caption gives an empty string. ConvertBack returns null, so a two-way
 * binding cannot push a caption back into the state.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Fenvato.Marketplace.Updater.Enums;

namespace Fenvato.Marketplace.Updater.Converters
{
    public class InstallStateConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            var retValue = string.Empty;
            // The unboxing cast throws if the bound value is null or of an unrelated type, so the
            // binding source must supply this enum.
            var installState = (InstallStates) value;

            switch (installState)
            {
                case InstallStates.Preparing:
                    retValue = Properties.Resources.PROGRESS_PREPARING;
                    break;

                case InstallStates.Extracting:
                    retValue = Properties.Resources.PROGRESS_EXTRACTING;
                    break;

                case InstallStates.Installing:
                    retValue = Properties.Resources.PROGRESS_EXTRACTING;
                    break;

                case InstallStates.Licensing:
                    retValue = Properties.Resources.PROGRESS_LICENSING;
                    break;

                // Both finished outcomes share one caption, so this text alone does not show
                // whether errors occurred.
                case InstallStates.FinishedWithoutErrors:
                case InstallStates.FinishedWithSomeErrors:
                    retValue = Properties.Resources.PROGRESS_FINISHED;
                    break;

                default:
                    // None and Uninstalling reach this branch, as does any undefined value, and
                    // show no text.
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
