namespace Fenvato.UnusedTicketGateway.Properties
{
    using System.Configuration;

    /// <summary>
    /// The gateway's settings: the number of unused tickets a table page shows.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings DefaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => DefaultInstance;

        [ApplicationScopedSetting]
        [DefaultSettingValue("10")]
        public int PageSize => (int)this["PageSize"];
    }
}
