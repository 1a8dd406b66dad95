namespace Fenvato.Smartpoint.Plugins.HotelAvailability.Properties
{
    /// <summary>
    /// The plug-in's settings: whether availability lines offer the hotel images link.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool showHotelImagesLink
        {
            get { return ((bool)(this["showHotelImagesLink"])); }
        }
    }
}
