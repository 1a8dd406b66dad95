/*
 * Supplies the date and time format strings used for display, and asks the user whether to keep
 * pending settings changes. Both format getters read the plugin's stored settings on every access.
 * A stored value wins unless it is null or empty, in which case a fixed default is returned.
 * SaveSettings is meant to run after code has edited Settings.Default in memory, because it either
 * persists those edits or throws them away.
 */
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using System.Windows;
using Microsoft.Win32;
using Fenvato.Smartpoint.Plugins.SmartCopy.Common;
using Fenvato.Smartpoint.Plugins.AirAvailability.ViewModels;
using Fenvato.Smartpoint.Plugins.SmartCopy.Model;
using Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels;
using Fenvato.Smartpoint.Plugins.SmartCopy.Interface;
using Fenvato.Smartpoint.Plugins.SmartCopy.Properties;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Common
{
    public class SettingsHelper
    {
        /// <summary>
        /// Falls back to "dd MMM" when DateFormatString is null or empty, so 3 July formats as "03
        /// Jul" in an English culture.
        /// </summary>
        public static string DateFormat
        {
            get {
                if (!string.IsNullOrEmpty(Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Settings.Default.DateFormatString))
                {
                    return Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Settings.Default.DateFormatString;
                }

                return "dd MMM";
            }
        }
        /// <summary>
        /// Falls back to the 24-hour "HH:mm" when TimeFormatString is null or empty, so 2:05 pm
        /// gives "14:05".
        /// </summary>
        public static string TimeFormat
        {
            get
            {
                if (!string.IsNullOrEmpty(Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Settings.Default.TimeFormatString))
                {
                    return Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Settings.Default.TimeFormatString;
                }

                return "HH:mm";
            }
        }

        public static void SaveSettings()
        {
            var result = UIHelper.Instance.ShowMessageBox(Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Resources.SETTINGS_CONFIRMATION_MESSAGE, MessageBoxButton.YesNoCancel);
            // Only Yes persists. No, Cancel or any other result reloads, which drops every unsaved
            // in-memory edit to Settings.Default.
            if (result == MessageBoxResult.Yes)
            {
                Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Settings.Default.Save();
            }
            else
            {
                Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Settings.Default.Reload();
            }
        }
    }
}
