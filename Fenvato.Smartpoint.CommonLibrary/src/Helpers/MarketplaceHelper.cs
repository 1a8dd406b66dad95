using System.Configuration;

namespace Fenvato.Smartpoint.CommonLibrary.Helpers
{
    /// <summary>Marketplace settings of the program (its configuration file's appSettings).</summary>
    public static class MarketplaceHelper
    {
        /// <summary>The setting's value; the default value when the setting is missing or empty.</summary>
        public static string GetSettingValue(string settingName, string defaultValue)
        {
            string value = ConfigurationManager.AppSettings[settingName];
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
