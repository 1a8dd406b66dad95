using System.Configuration;

namespace Fenvato.Smartpoint.CommonLibrary.Properties
{
    /// <summary>Settings of the shared library, read from the program's configuration file.</summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Distance unit a hotel search form starts with (a DistanceUnit name: Kilometers or Miles).</summary>
        [UserScopedSetting]
        [DefaultSettingValue("Kilometers")]
        public string HotelDistanceUnit
        {
            get { return (string)this["HotelDistanceUnit"]; }
            set { this["HotelDistanceUnit"] = value; }
        }

        /// <summary>Name of the element that marks an encrypted part of an XML settings file (XML Encryption).</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("EncryptedData")]
        public string NodeElementName
        {
            get { return (string)this["NodeElementName"]; }
        }
    }
}
