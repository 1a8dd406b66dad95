/*
 * Applies one boolean application setting, restarting the application when the user agrees.
 * Execute compares the stored value with the requested one. If they differ and the user answers
 * Yes, it writes the value, reports the restart in the terminal, and ShutDownAfterSetSetting saves
 * settings and shuts down. RestartSmartpoint is then called. If the values are equal, it only
 * prints a terminal message.
 */
using System.Windows;
using System.Windows.Input;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// Class that intends to treat changings in the Application Settings
    /// </summary>
    class SmartpointExecutionSettings : ISpecialEntry
    {
        bool newValue;
        string settingName;
        public SmartpointExecutionSettings(string mycommand, bool myvalue)
        {
            this.newValue = myvalue;
            this.settingName = mycommand;
        }

        /// <summary>
        /// Execute Application Settings
        /// </summary>
        /// <returns> True if the settings had change otherwise it returns false</returns>
        public bool Execute()
        {
            // The stored value is cast to bool, so settingName must name a boolean setting. For
            // example, stored true and requested false leads to the prompt.
            if (!((bool)Settings.Default[settingName] == this.newValue))
            {
                if (UIHelper.Instance.ShowMessageBox(Resources.APPSETTINGS_SELECTIONS_NEED_RESTART_B + System.Environment.NewLine, MessageBoxButton.YesNo,MessageBoxImage.Question).Equals(MessageBoxResult.Yes))
                {
                    Settings.Default[settingName] = this.newValue;
                    UIHelper.Instance.ShowMessageInTerminal("You have selected to Restart.\r\n", UIHelper.Instance.CurrentTEControl);
                    ShutDownAfterSetSetting();
                    // The restart flag is true only for "isAnimationOff" being switched to false.
                    // Any other setting, or true, passes false.
                    CoreHelper.Instance.RestartSmartpoint((settingName == "isAnimationOff" && (!this.newValue)));
                } 
            }
            else
            {
                UIHelper.Instance.ShowMessageInTerminal("No changed desired .\r\n", UIHelper.Instance.CurrentTEControl);
            }
            // Every path reaches this return, including a No answer and an unchanged value.
            return true;
        }

        private static void ShutDownAfterSetSetting()
        {
            UIHelper.Instance.DeleteFileLock();
            ApplicationCommands.Close.Execute(null, null);
            // Saving comes after the Close command and before the saved event is raised. Listeners
            // of that event therefore see the value written in Execute already persisted.
            Settings.Default.Save();
            CoreHelper.Instance.RaiseOnApplicationSettingsSaved();
            App.Current.Properties["isShutDownExecuted"] = false;
            CoreHelper.Instance.Shutdown();
        }
    }
}
