namespace Fenvato.EMDGenerator.Properties
{
    /// <summary>
    /// The user's settings of the EMD-S Generator, kept in the user's user.config.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>The folder holding CarriersAndRFIInfo.xml and EMDConfiguration.xml.</summary>
        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("")]
        public string XmlRFIFileLocation
        {
            get { return (string)this["XmlRFIFileLocation"]; }
            set { this["XmlRFIFileLocation"] = value; }
        }
    }
}
