/*
 * Switches Marketplace on or off by saving the MarketplaceEnabled setting and deleting the plugins
 * cache. It then shows the matching enabled or disabled resource message in the given terminal
 * control.
 */
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    internal class MarketplaceSpecialEntry : ISpecialEntry
    {
        private bool turnOn;
        private TEControl teControl;

        public MarketplaceSpecialEntry(TEControl teControl, bool turnOn)
        {
            this.teControl = teControl;
            this.turnOn = turnOn;
        }

        public bool Execute()
        {
            // The value is persisted at once, so the choice also holds for later sessions.
            Settings.Default.MarketplaceEnabled = turnOn;
            Settings.Default.Save();

            // delete plugins cache to force reload of (plugin) licenses
            CoreHelper.Instance.DeletePluginsCache();

            string response = turnOn ? Resources.MARKETPLACE_ENABLED : Resources.MARKETPLACE_DISABLED;

            UIHelper.Instance.ShowMessageInTerminal(response, teControl);

            return true;
        }
    }
}
