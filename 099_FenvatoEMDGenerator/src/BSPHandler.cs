/*
 * Keeps the chosen country in a static field and uses it to swap the AF and KL carrier codes
 * between the form sent to the host and the form the application uses. It also reads and writes
 * the "Country" key in the executable's appSettings and loads the list of countries from
 * Countries.xml in the local XMLs folder. Nothing here loads SelectCountry from the config. Until
 * a caller sets it, it is null and both mappings return codes unchanged.
 */
using System;
using System.IO;
using System.Configuration;
using System.Collections.ObjectModel;
using System.Data;

namespace Fenvato.EMDGenerator
{
    public class BSPHandler
    {
        public enum ReadorWrite
        {
            ReadConfig,
            WriteConfig
        };
        public BSPHandler()
        { }

        static string country;

        public static string SelectCountry
        {
            get { return BSPHandler.country; }
            set { BSPHandler.country = value; }
        }

        /// <summary>
        /// Comparisons are case-sensitive. With SelectCountry "France", "AF" becomes "KL"; with
        /// "Netherlands", "KL" becomes "AF". Any other country or code is returned as given.
        /// </summary>
        public static string GetCarrierNameToHost(string SegmentCarrierCode)
        {
            string FinalCarrierCode = string.Empty;
            if (SelectCountry == "France" && SegmentCarrierCode == "AF")
            {
                FinalCarrierCode = "KL";
            }
            else if (SelectCountry == "Netherlands" && SegmentCarrierCode == "KL")
            {
                FinalCarrierCode = "AF";
            }
            else
            {
                FinalCarrierCode = SegmentCarrierCode;
            }

            return FinalCarrierCode;
        }

        /// <summary>
        /// Inverse of GetCarrierNameToHost, so for France "AF" goes to the host as "KL" and comes
        /// back as "AF".
        /// </summary>
        public static string GetCarrierNameFromApplication(string SegmentCarrierCode)
        {
            string FinalCarrierCode = string.Empty;
            if (SelectCountry == "France" && SegmentCarrierCode == "KL")
            {
                FinalCarrierCode = "AF";
            }
            else if (SelectCountry == "Netherlands" && SegmentCarrierCode == "AF")
            {
                FinalCarrierCode = "KL";
            }
            else
            {
                FinalCarrierCode = SegmentCarrierCode;
            }

            return FinalCarrierCode;
        }

        public static string AddCountryInAppSetting(string Key, string value, ReadorWrite readWrite)
        {
            Configuration MyConfig;
            string CountryName = string.Empty;
            if (readWrite == ReadorWrite.WriteConfig)
            {
                MyConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                if (MyConfig.AppSettings.Settings[Key] != null)
                {
                    MyConfig.AppSettings.Settings[Key].Value = value;
                    MyConfig.Save(ConfigurationSaveMode.Full);
                }

                //Add new key and Value
                else
                {
                    MyConfig.AppSettings.Settings.Add(Key, value);
                    MyConfig.Save(ConfigurationSaveMode.Full);
                }
                MyConfig.AppSettings.SectionInformation.ForceSave = true;
                // Without the refresh, ConfigurationManager.AppSettings would keep serving the
                // cached section, and a later read would miss the value just written.
                ConfigurationManager.RefreshSection("appSettings");
            }

            if (readWrite == ReadorWrite.ReadConfig)
            {
                // Returns null when the key is absent; on a write the result is always the empty
                // string.
                CountryName = ConfigurationManager.AppSettings[Key];
            }
            return CountryName;

        }

        public static ObservableCollection<string> FillCountries()
        {
            ObservableCollection<string> country = new ObservableCollection<string>();
            DirectoryInfo directory;
            string xmlCarRFIFileName = "Countries.xml";

            directory = new DirectoryInfo(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\Fenvato\EMDGenerator\XMLs");
            if (directory.Exists)
            {
                DataSet ds = new DataSet();
                // If the folder exists but Countries.xml does not, ReadXml throws. A missing
                // folder instead yields an empty collection.
                ds.ReadXml(directory + @"//" + xmlCarRFIFileName);
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Takes the first column of each row in the first table; a DBNull cell
                        // becomes an empty string.
                        country.Add(row[0].ToString());
                    }
                }
            }



            return country;
        }

        public static bool IsCountryExist()
        {
            string ctryStatus = AddCountryInAppSetting("Country", "", ReadorWrite.ReadConfig);
            // A missing key (null) and an empty stored value both count as no country chosen.
            if (string.IsNullOrEmpty(ctryStatus))
                return false;
            else
                return true;
        }
    }
}
