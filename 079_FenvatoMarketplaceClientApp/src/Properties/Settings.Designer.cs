namespace Fenvato.Marketplace.Client.App.Properties
{
    /// <summary>
    /// The client's settings: the registry keys its licences are read from (those the updater
    /// writes them to), how often it calls the marketplace home (milliseconds) and the plugins
    /// cache under ProgramData that the updater installs from.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue(@"SOFTWARE\Fenvato\Applications")]
        public string AppLicensesRegKeyPath
        {
            get { return (string)this["AppLicensesRegKeyPath"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue(@"Software\Fenvato\Smartpoint\Plugins")]
        public string PluginLicensesRegKeyPath
        {
            get { return (string)this["PluginLicensesRegKeyPath"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue(@"SOFTWARE\Fenvato\UniversalDesktop")]
        public string UniversalDesktopLicensesRegKeyPath
        {
            get { return (string)this["UniversalDesktopLicensesRegKeyPath"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("3600000")]
        public double CallBackHomeFrequency
        {
            get { return (double)this["CallBackHomeFrequency"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue(@"Fenvato\Smartpoint\UpdatesCache\Plugins")]
        public string PendingUpdatesTempPathAdmin
        {
            get { return (string)this["PendingUpdatesTempPathAdmin"]; }
        }
    }
}
