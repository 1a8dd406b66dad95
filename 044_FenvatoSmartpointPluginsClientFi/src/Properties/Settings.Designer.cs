namespace Fenvato.Smartpoint.Plugins.ClientFile.Properties
{
    /// <summary>
    /// The plug-in's user settings: whether client file displays hide their line numbers
    /// (#CUN hides them, #CNM shows them again; kept for later sessions).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool HideClientFileLineNumbers
        {
            get { return ((bool)(this["HideClientFileLineNumbers"])); }
            set { this["HideClientFileLineNumbers"] = value; }
        }
    }
}
