namespace Fenvato.SmartPanelPlus.PolicyBridge.Properties
{
    using System.Configuration;

    /// <summary>
    /// The bridge's settings: the policy provider the policy gateway is asked with.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings DefaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => DefaultInstance;

        [UserScopedSetting]
        [DefaultSettingValue("GALLADOR")]
        public string PolicyProviderCode => (string)this["PolicyProviderCode"];
    }
}
