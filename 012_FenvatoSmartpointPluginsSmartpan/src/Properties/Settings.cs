namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Properties
{
    /// <summary>
    /// The rail tab's settings, kept like the smart panel's in a file of their own in the
    /// Smartpoint local application data folder; a setting the file does not hold has its default.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Gets how many hours the rail stations cache file is kept before it is reset.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue("168")]
        public int RailStationsCacheLifeTime
        {
            get { return (int)this["RailStationsCacheLifeTime"]; }
        }

        /// <summary>Gets the largest size (megabytes) of the rail stations cache.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue("5")]
        public int RailStationsCacheSize
        {
            get { return (int)this["RailStationsCacheSize"]; }
        }
    }
}
