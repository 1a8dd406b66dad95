using System.Configuration;

namespace Fenvato.LocalData.Properties
{
    /// <summary>Application settings of Fenvato.LocalData (section applicationSettings in the host's .config).</summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>The local reference database; |DataDirectory| is the program's folder (see LocalData.LoadData).</summary>
        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.ConnectionString)]
        [DefaultSettingValue("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\localdata.mdb")]
        public string localdataConnectionString
        {
            get { return (string)this["localdataConnectionString"]; }
        }
    }
}
