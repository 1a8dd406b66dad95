namespace Fenvato.Smartpoint.Plugins.CarSell.Properties
{
    /// <summary>
    /// The plug-in's settings: the pattern a credit card guarantee must match (card code, number,
    /// "EXP" and the MMYY expiry as the third group, e.g. VI4444333322221111EXP1225).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("^([A-Z]{2})?([0-9]{13,19})EXP([0-9]{4})$")]
        public string CcPattern
        {
            get { return ((string)(this["CcPattern"])); }
        }
    }
}
