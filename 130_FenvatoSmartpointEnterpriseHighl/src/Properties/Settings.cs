namespace Fenvato.Smartpoint.Enterprise.Highlighting.Properties
{
    using System.Configuration;

    /// <summary>
    /// The highlighting settings: the agency's name shown in the policy texts, the policy
    /// provider asked through the policy gateway, whether the policy rank is shown in the
    /// indicators' tooltips, and whether the risks of what is sold are sent as agent alerts.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings DefaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => DefaultInstance;

        [UserScopedSetting]
        [DefaultSettingValue("Agency")]
        public string AgencyName => (string)this["AgencyName"];

        [UserScopedSetting]
        [DefaultSettingValue("GALLADOR")]
        public string ProviderCode => (string)this["ProviderCode"];

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowRankTooltip => (bool)this["ShowRankTooltip"];

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool SendRiskMessages => (bool)this["SendRiskMessages"];
    }
}
