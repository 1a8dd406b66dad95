namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.Properties
{
    /// <summary>
    /// The air pricing tab's settings, kept like the smart panel's in a file of their own in the
    /// Smartpoint local application data folder; a setting the file does not hold has its default.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Gets whether the cabin of a policy template is applied to the priced legs.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool ApplyCabinFromPoliciesInAirPricing
        {
            get { return (bool)this["ApplyCabinFromPoliciesInAirPricing"]; }
        }
    }
}
