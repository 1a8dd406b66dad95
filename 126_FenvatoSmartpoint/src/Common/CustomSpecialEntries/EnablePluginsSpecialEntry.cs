/*
 * Turns plugins on or off across the application through PluginDisablerHelper, as chosen by the
 * constructor flag, then prints the matching message in the current pane. Unlike the per-pane
 * entry, it keeps no pane of its own and always writes to UIHelper's current one.
 */
using System;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    class EnablePluginsSpecialEntry : ISpecialEntry
    {
        private bool turnOn;
        public EnablePluginsSpecialEntry(bool turnOn)
        {
            this.turnOn = turnOn;
        }
        public bool Execute()
        {
          string msg = string.Empty;
            // The helper call runs before the message is built, so if it throws, no message is
            // shown.
            if (turnOn)
            { PluginDisablerHelper.Instance.TurnOnPlugins();
                msg = DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryEnablePluginDisablerOn + Environment.NewLine;
            }
            else
            { PluginDisablerHelper.Instance.TurnOffPlugins();
                msg = DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryEnablePluginDisablerOff + Environment.NewLine;
            }

            SessionInformation si = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession;
          
            UIHelper.Instance.ShowMessageInTerminal(msg, UIHelper.Instance.CurrentTEControl, true);
            return true;
        }
    }
}
