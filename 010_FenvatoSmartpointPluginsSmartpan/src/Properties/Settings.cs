namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Properties
{
    /// <summary>
    /// The air search tab's settings, kept like the smart panel's in a file of their own in the
    /// Smartpoint local application data folder; a setting the file does not hold has its default.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Gets whether a refresh of the smart panel reloads the search legs and passengers from the booking.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool RefreshAlwaysAirSearchLegs
        {
            get { return (bool)this["RefreshAlwaysAirSearchLegs"]; }
        }

        /// <summary>Gets the most passengers one search may hold.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue("9")]
        public int MaxPassengers
        {
            get { return (int)this["MaxPassengers"]; }
        }
    }
}
