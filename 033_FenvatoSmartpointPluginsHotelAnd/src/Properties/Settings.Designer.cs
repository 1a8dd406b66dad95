namespace Fenvato.Smartpoint.Plugins.HotelAndCarSearch.Properties
{
    /// <summary>
    /// The plug-in's settings: the patterns that find a car CD number (HC remarks) and a hotel
    /// rate code (HH remarks, first group) in the booking's remarks; empty means none is looked for.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CarCdNumberPattern
        {
            get { return ((string)(this["CarCdNumberPattern"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HotelRateCodePattern
        {
            get { return ((string)(this["HotelRateCodePattern"])); }
        }
    }
}
