/*
 * Loads the APIS XML files found under the test assembly's base directory into DataSets, passes
 * them to SettingManager and LanguageManager, and then checks what ApisSettings and APISLanguages
 * expose. The settings file supplies the country codes, the SSR mapping strings and the allowed
 * languages. A language file supplies the texts, error messages and choice lists for one language
 * code. Every manager and cache is reached through static members, so both tests read and write
 * the same shared state.
 */
using System.Data;
using System.IO;
using System.Linq;
using Fenvato.APISManager;
using Xunit;

namespace Fenvato.Tests.APISManager
{
    // The APIS Manager's data, read as APISLanguages.CacheLanguages/CacheAllowedLanguages and
    // ApisSettings.CacheThreeLetterCodes/CacheMappings read it, from the files it ships.
    public class APISManagerTests
    {
        /// <summary>
        /// Joins any number of path segments under the ApisXML folder, so Read("Languages",
        /// "en.xml") reads ApisXML/Languages/en.xml; ReadXml throws if the file is absent.
        /// </summary>
        private static DataSet Read(params string[] path)
        {
            string folder = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "ApisXML");
            var dataset = new DataSet();
            // Putting the folder in front of the segments as one array lets a single Path.Combine
            // call build the whole path.
            dataset.ReadXml(Path.Combine(new[] { folder }.Concat(path).ToArray()));
            return dataset;
        }

        [Fact]
        public void The_settings_give_the_country_codes_the_host_entry_of_each_SSR_block_and_the_languages()
        {
            DataSet settings = Read("ApisSettings.xml");

            // All three populate calls read the same DataSet, and only what they leave behind is
            // asserted below.
            SettingManager.PopulateThreeLetterCodes(settings);
            SettingManager.PopulateMappings(settings);
            LanguageManager.PopulateAllowedLanguages(settings);

            Assert.Contains("GBR", ApisSettings.ThreeLetterCodes);
            Assert.Contains("XXA", ApisSettings.ThreeLetterCodes);
            Assert.Equal("SI.[PassengerNumer]/SSRDOCS[Carrier]HK1/////[DateOfBirthBox]/[GenderCombo]//[SurNameBox]/[FirstGivenNameBox]/[!SecondGivenNameBox]",
                ApisSettings.Mappings["SSRDOCS_TSA"]);
            foreach (string block in new[] { "SSRDOCS_PRIMARY", "SSRDOCO_VISA", "SSRDOCO_REDRESS", "SSRDOCA_DESTINATION", "SSRDOCA_HOME" })
            {
                // Substring(3, 4) takes the four letters after "SSR", so "SSRDOCO_VISA" gives
                // "DOCO" and the expected prefix "SI.[PassengerNumer]/SSRDOCO[Carrier]HK1/".
                Assert.StartsWith("SI.[PassengerNumer]/SSR" + block.Substring(3, 4) + "[Carrier]HK1/", (string)ApisSettings.Mappings[block]);
            }
            // Single fails unless the settings allow exactly one language.
            AllowedLanguage english = APISLanguages.ApisAllowedLanguages.Single();
            Assert.Equal("en", english.LanguageName);
            Assert.Equal("English", english.LanguageText);
        }

        [Fact]
        public void A_language_file_gives_that_language_its_texts_messages_and_choice_lists()
        {
            // The file is read twice because texts and messages, and then choice lists, are added
            // by separate calls that each take their own DataSet.
            LanguageManager.AddToLanguages("en", Read("Languages", "en.xml"));
            LanguageManager.AddToChoicelist("en", Read("Languages", "en.xml"));

            // CurrentLanguage decides which added language the ApisCurrent properties below
            // return.
            APISLanguages.CurrentLanguage = "en";

            Assert.Equal("Passenger ", APISLanguages.ApisCurrentLanguageResources.LanguageKeys["PassengerNumberHeading"]);
            Assert.Equal("Enter the date as DDMMMYY, for example 28AUG10.", APISLanguages.ApisCurrentErrors.LanguageKeys["DATE_FORMAT_ERROR"]);
            // A key absent from LanguageKeys yields null rather than an exception.
            Assert.Null(APISLanguages.ApisCurrentErrors.LanguageKeys["NO_SUCH_MESSAGE"]);
            ChoiceList genders = APISLanguages.ApisCurrentChoiceLists.Single(list => list.ListName == "ALL_GENDER");
            // The first choice item has an empty name, so index 1 is "M", the item checked for
            // "Male".
            Assert.Equal(new[] { "", "M", "F", "MI", "FI" }, genders.ChoiceItems.Select(item => item.ItemName));
            Assert.Equal("Male", genders.ChoiceItems[1].ItemValue);

            // A language with no file: no texts (the screens keep theirs) and no messages.
            APISLanguages.CurrentLanguage = "xx";
            Assert.Null(APISLanguages.ApisCurrentLanguageResources.LanguageKeys);
            Assert.Empty(APISLanguages.ApisCurrentChoiceLists);
            // The getter itself throws, so it is wrapped in a lambda for Assert.Throws to call.
            Assert.Throws<System.InvalidOperationException>(() => APISLanguages.ApisCurrentErrors);
        }
    }
}
