namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.Properties
{
    /// <summary>
    /// The plug-in's user settings (section Fenvato.Smartpoint.Plugins.AutoBenchmarking.Properties.Settings
    /// of the user's configuration): whether filed fares can be refiled from their quote markings.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Gets or sets whether the quote markings are written and the refile link is offered; switched off (and saved) on a Sabre connection.</summary>
        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool EnableRefile
        {
            get { return (bool)this["EnableRefile"]; }
            set { this["EnableRefile"] = value; }
        }

        /// <summary>Gets or sets whether the refile link is offered for guaranteed fares too.</summary>
        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool ShowRefileAlways
        {
            get { return (bool)this["ShowRefileAlways"]; }
            set { this["ShowRefileAlways"] = value; }
        }
    }
}
