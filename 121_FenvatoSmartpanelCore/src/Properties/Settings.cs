namespace Fenvato.Smartpanel.Core.Properties
{
    /// <summary>
    /// The panel core's settings: kept, like the smart panel plug-in's, in a file of their own
    /// ("Fenvato.Smartpanel.Core.Properties.Settings.config") in the Smartpoint local application
    /// data folder; a setting the file does not hold has the default below.
    /// </summary>
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Gets the folder under the local application data folder that holds the saved templates.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue("SmartPanelSaved")]
        public string SmartPanelFolder
        {
            get { return (string)this["SmartPanelFolder"]; }
        }

        /// <summary>Gets the connection kind the entries are built for ("DirectAccess" or another).</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue("Neutral")]
        public string DefaultConnection
        {
            get { return (string)this["DefaultConnection"]; }
        }

        /// <summary>Gets whether net fare types are offered.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool AllowNetFaresType
        {
            get { return (bool)this["AllowNetFaresType"]; }
        }

        /// <summary>Gets the most passengers one search may hold.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue("9")]
        public int MaxPassengers
        {
            get { return (int)this["MaxPassengers"]; }
        }

        /// <summary>Gets the expression (group 1: the rate codes) that finds rate codes in the booking's hotel remarks.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue("")]
        public string HotelRateCodePattern
        {
            get { return (string)this["HotelRateCodePattern"]; }
        }

        /// <summary>Gets the expression (group 1: the rate categories) that finds rate categories in the booking's hotel remarks.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue("")]
        public string HotelRateCategoryPattern
        {
            get { return (string)this["HotelRateCategoryPattern"]; }
        }

        /// <summary>Gets the character that separates the values a remark pattern finds.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue(",")]
        public char PatternSeparatorChar
        {
            get { return (char)this["PatternSeparatorChar"]; }
        }

        /// <summary>Gets the expression that finds an air account code in an Apollo booking's remarks.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue("")]
        public string AirAccountCodeApolloPattern
        {
            get { return (string)this["AirAccountCodeApolloPattern"]; }
        }

        /// <summary>Gets the expression that finds an air account code in an Elsavan booking's remarks.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue("")]
        public string AirAccountCodeElsavanPattern
        {
            get { return (string)this["AirAccountCodeElsavanPattern"]; }
        }

        /// <summary>Gets the remark categories searched for an account code on Apollo.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue("")]
        public string AirAccountCodeApolloCategory
        {
            get { return (string)this["AirAccountCodeApolloCategory"]; }
        }

        /// <summary>Gets the remark categories searched for an account code on Elsavan.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue("")]
        public string AirAccountCodeElsavanCategory
        {
            get { return (string)this["AirAccountCodeElsavanCategory"]; }
        }

        /// <summary>Gets the format ({0} vendor, {1} account code) of an account code; empty keeps the code as found.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SettingsProvider(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValue("")]
        public string AccountCodeFormat
        {
            get { return (string)this["AccountCodeFormat"]; }
        }
    }
}
