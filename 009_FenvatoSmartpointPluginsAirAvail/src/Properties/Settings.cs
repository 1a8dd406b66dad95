namespace Fenvato.Smartpoint.Plugins.AirAvailability.Properties
{
    /// <summary>
    /// The plug-in's settings (section Fenvato.Smartpoint.Plugins.AirAvailability.Properties.Settings
    /// of the program's configuration): which content the Universal API low-cost availability asks for.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Gets whether the host's (GDS) content is asked for.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool UAPIGetG1Content
        {
            get { return (bool)this["UAPIGetG1Content"]; }
        }

        /// <summary>Gets whether low-cost carrier content is asked for.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool UAPIGetACHContent
        {
            get { return (bool)this["UAPIGetACHContent"]; }
        }

        /// <summary>Gets whether rail content is asked for.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool UAPIGetRCHContent
        {
            get { return (bool)this["UAPIGetRCHContent"]; }
        }
    }
}
