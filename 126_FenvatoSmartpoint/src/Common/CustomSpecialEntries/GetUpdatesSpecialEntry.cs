/*
 * Either asks a plug-in command to fetch updates for the given terminal or, when incremental
 * updates are off, prints a disabled message there.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    class GetUpdatesSpecialEntry : ISpecialEntry
    {
        private readonly TEControl teControl;
        private bool incrementalUpdatesEnabled;
        public GetUpdatesSpecialEntry(TEControl teControl, bool incrementalUpdatesEnabled)
        {
            this.teControl = teControl;
            this.incrementalUpdatesEnabled = incrementalUpdatesEnabled;
        }
        public bool Execute()
        {
            if (incrementalUpdatesEnabled)
            {
                // The terminal travels to the plug-in under the key "Terminal" in the parameter
                // dictionary.
                Dictionary<string, object> parameters = new Dictionary<string, object>() { { "Terminal", teControl } };

                // The updates plug-in (part 001) searches for updates at once; a null result from
                // the plugin command counts as not handled.
                var result = CoreHelper.Instance.InvokePluginCommand("ForceGetSmartpointUpdatesCommand", parameters, null);

                return result != null;
            }
            else
            {
                // The disabled path still returns true, so the entry counts as handled even though
                // no updates are requested.
                UIHelper.Instance.ShowMessageInTerminal(Properties.Resources.INCREMENTAL_UPDATES_DISABLED_MESSAGE, teControl);
                return true;
            }
        }
    }
}
