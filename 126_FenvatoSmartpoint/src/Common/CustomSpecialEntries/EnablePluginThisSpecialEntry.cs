/*
 * Switches the stored pane and the current Smart Terminal window between native mode and plugin
 * mode, then prints a matching message in the current pane. Turning plugins on sets IsNativeMode
 * to false, and turning them off sets it to true.
 */
using System;
using Fenvato.Smartpoint.Controls;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Helpers.UI;


namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    class EnablePluginThisSpecialEntry : ISpecialEntry
    {
        private bool turnOn;
        private TEControl teControl;
        public EnablePluginThisSpecialEntry(bool turnOn, TEControl teControl)
        {
            this.turnOn = turnOn;
            this.teControl = teControl;
        }
        public bool Execute()
        {
            string msg = string.Empty;
            if (turnOn)
            {
                // Both the stored pane's tab item and the current window get the same value, so
                // the two flags agree after the entry runs.
                teControl.CloseableTabItem.IsNativeMode = false;

                UIHelper.Instance.CurrentSmartTerminalWindow.IsNativeMode = false;
                msg = msg + DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryEnablePluginThisOn + Environment.NewLine;
            }
            else
            {
                teControl.CloseableTabItem.IsNativeMode = true;

                UIHelper.Instance.CurrentSmartTerminalWindow.IsNativeMode = true;
                msg = msg + DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryEnablePluginThisOff + Environment.NewLine;
            }

            SessionInformation si = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession;

            UIHelper.Instance.ShowMessageInTerminal(msg, UIHelper.Instance.CurrentTEControl, true);
            return true;
        }
    }
}
