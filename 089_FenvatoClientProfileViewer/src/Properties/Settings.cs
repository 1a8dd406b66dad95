namespace Fenvato.ClientProfileViewer.Properties
{
    /// <summary>
    /// The viewer's user settings.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Gets or sets whether the viewer closes once a profile has been moved into the booking.
        /// </summary>
        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool IsClosingAutomatically
        {
            get { return (bool)this["IsClosingAutomatically"]; }
            set { this["IsClosingAutomatically"] = value; }
        }
    }
}
