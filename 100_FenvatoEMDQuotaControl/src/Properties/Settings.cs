/*
 * Reads the quota control's application-scoped settings through one shared instance. Each property
 * reads its value from the application's configuration and falls back to the default in its
 * attribute when no value is set. No property has a setter, so code cannot change them.
 */
namespace Fenvato.EMDQuotaControl.Properties
{
    /// <summary>
    /// The quota control's settings: the quota under which the low-quota warning shows, and the
    /// messages it shows.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reading settings from several threads is
        /// serialized.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("10")]
        public int EMD_LOW_LIMIT
        {
            // Read as an int through the settings indexer; when the configuration has no value, it
            // is 10.
            get { return (int)this["EMD_LOW_LIMIT"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("The EMD quota is low.")]
        public string EMD_LOW_QUOTA_MSG
        {
            get { return (string)this["EMD_LOW_QUOTA_MSG"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("The EMD was issued.")]
        public string EMD_SUCCESS_MSG
        {
            get { return (string)this["EMD_SUCCESS_MSG"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("The EMD was not issued.")]
        public string EMD_FAILURE_MSG
        {
            get { return (string)this["EMD_FAILURE_MSG"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("No EMD quota is left for this carrier.")]
        public string NO_QUOTA_MSG
        {
            get { return (string)this["NO_QUOTA_MSG"]; }
        }
    }
}
