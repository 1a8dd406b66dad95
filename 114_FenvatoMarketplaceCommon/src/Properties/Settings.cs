/*
 * Exposes four read-only, application-scoped registry paths through one shared instance that is
 * synchronized. Each getter reads its value by property name from the settings store and falls
 * back to the declared default when the configuration supplies none.
 */
namespace Fenvato.Marketplace.Common.Properties
{
    /// <summary>
    /// Registry paths of the licence repositories, one per platform (the same paths
    /// LicenseRepository.GetRegistryPathByPlatform gives).
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads coming from several threads go through a
        /// lock.
        /// </summary>
        private static Settings defaultInstance = (Settings)System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("Software\\Fenvato\\Smartpoint\\Plugins")]
        public string PluginsLicenseRegistryPath
        {
            // Application-scoped settings have no setter, so these paths can change only in the
            // configuration file, not while the program runs.
            get { return (string)this["PluginsLicenseRegistryPath"]; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("SOFTWARE\\Fenvato\\UniversalDesktop")]
        public string UDLicenseRegistryPath
        {
            // Each indexer key must match its property name exactly, because a key with no
            // matching setting makes the read throw.
            get { return (string)this["UDLicenseRegistryPath"]; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("SOFTWARE\\Fenvato\\Mobile")]
        public string MobileLicenseRegistryPath
        {
            get { return (string)this["MobileLicenseRegistryPath"]; }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("SOFTWARE\\Fenvato\\Applications")]
        public string StandAloneLicenseRegistryPath
        {
            get { return (string)this["StandAloneLicenseRegistryPath"]; }
        }
    }
}
