namespace Fenvato.GallaDor.Data.Properties
{
    using System.Configuration;

    /// <summary>
    /// The data layer's settings: whether the tenants' UAT (test) data is read instead of production.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings DefaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => DefaultInstance;

        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool UATMode => (bool)this["UATMode"];
    }
}
