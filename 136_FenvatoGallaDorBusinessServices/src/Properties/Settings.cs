namespace Fenvato.GallaDor.Business.Properties
{
    using System.Configuration;

    /// <summary>
    /// The business services' settings: where the global values are cached (under the user's
    /// roaming application data) and where the PNR Assist menu goes in the terminal's menu.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings DefaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => DefaultInstance;

        [ApplicationScopedSetting]
        [DefaultSettingValue(@"Fenvato\Smartpoint\GlobalValues.xml")]
        public string GlobalValuesFilePath => (string)this["GlobalValuesFilePath"];

        [ApplicationScopedSetting]
        [DefaultSettingValue("5")]
        public int PnrAssistMenuPosition => (int)this["PnrAssistMenuPosition"];
    }
}
