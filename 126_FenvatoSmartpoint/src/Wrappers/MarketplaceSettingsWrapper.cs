using System;
using System.Configuration;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Wrappers
{
    /// <summary>
    /// The program's marketplace setting, for the plug-ins that change it.
    /// </summary>
    public class MarketplaceSettingsWrapper
    {
        /// <summary>
        /// Turns the marketplace off (the MarketplaceEnabled setting) and saves the settings; false
        /// when they could not be saved.
        /// </summary>
        public bool DisableMarketplace()
        {
            try
            {
                Settings.Default.MarketplaceEnabled = false;
                Settings.Default.Save();
                return true;
            }
            catch (ConfigurationException ex)
            {
                Tracing.LogError(ex, "The marketplace setting could not be saved.");
                return false;
            }
        }
    }
}
