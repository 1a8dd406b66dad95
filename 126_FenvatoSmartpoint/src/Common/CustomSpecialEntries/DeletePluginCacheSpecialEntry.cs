/*
 * Asks CoreHelper to delete the plugin cache and prints a confirmation only when that call reports
 * success; a failed delete prints nothing, and Execute returns true either way.
 */
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
   class DeletePluginCacheSpecialEntry : ISpecialEntry
    {
        public DeletePluginCacheSpecialEntry()
        {
        }
        public bool Execute()
        {
            if (CoreHelper.Instance.DeletePluginsCache())
            { 
                 UIHelper.Instance.ShowMessageInTerminal(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryDeletePluginsCache, UIHelper.Instance.CurrentTEControl, true);
            }
            return true;
        }
    }
}
