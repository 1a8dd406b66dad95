using Fenvato.Smartpanel.Enumerations;

namespace Fenvato.Smartpanel.Models.Properties
{
    /// <summary>
    /// The models' settings (section Fenvato.Smartpanel.Models.Properties.Settings of the
    /// program's configuration).
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Gets the fare type a new air leg starts with.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("PublishedAndPrivate")]
        public FareType FareTypeDefault
        {
            get { return (FareType)this["FareTypeDefault"]; }
        }
    }
}
