using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Fenvato.APISManager
{
    /// <summary>
    /// The texts of one language: the screen texts keyed by element name, or the messages keyed by
    /// message name. A key that is missing reads as null.
    /// </summary>
    public class Language
    {
        public Language()
        {
            LanguageName = string.Empty;
        }

        public string LanguageName { get; set; }
        public Hashtable LanguageKeys { get; set; }
    }

    /// <summary>One entry of a choice list: the value put in the host entry and the text shown.</summary>
    public class ChoiceItem
    {
        public string ItemName { get; set; }
        public string ItemValue { get; set; }
    }

    /// <summary>A named list of choices (document types, genders, ...) in one language.</summary>
    public class ChoiceList
    {
        public string LanguageName { get; set; }
        public string ListName { get; set; }
        public List<ChoiceItem> ChoiceItems { get; set; }
    }

    /// <summary>A language the user may pick: its name (the language file's name) and the text shown.</summary>
    public class AllowedLanguage
    {
        public string LanguageName { get; set; }
        public string LanguageText { get; set; }
    }

    /// <summary>
    /// Holds what APISLanguages caches from the language files (ApisXML\Languages\&lt;name&gt;.xml:
    /// "Resource" and "Error" rows with key and value, "List" rows with a name and their "Item"
    /// rows with name and value) and from ApisSettings.xml ("AllowedLanguage" rows with name and
    /// text).
    /// </summary>
    public static class LanguageManager
    {
        private static readonly List<Language> apisLanguages = new List<Language>();
        private static readonly List<Language> apisErrors = new List<Language>();
        private static readonly List<ChoiceList> apisChoiceLists = new List<ChoiceList>();
        private static readonly List<AllowedLanguage> apisAllowedLanguages = new List<AllowedLanguage>();

        public static IEnumerable<Language> ApisLanguages
        {
            get { return apisLanguages.AsEnumerable(); }
        }

        public static IEnumerable<Language> ApisErrors
        {
            get { return apisErrors.AsEnumerable(); }
        }

        public static IEnumerable<ChoiceList> ApisChoiceLists
        {
            get { return apisChoiceLists.AsEnumerable(); }
        }

        public static IEnumerable<AllowedLanguage> ApisAllowedLanguages
        {
            get { return apisAllowedLanguages.AsEnumerable(); }
        }

        /// <summary>Adds the screen texts and the messages of one language file.</summary>
        public static void AddToLanguages(string languageName, DataSet languageDataset)
        {
            apisLanguages.Add(new Language { LanguageName = languageName, LanguageKeys = ReadKeys(languageDataset, "Resource") });
            apisErrors.Add(new Language { LanguageName = languageName, LanguageKeys = ReadKeys(languageDataset, "Error") });
        }

        /// <summary>Adds the choice lists of one language file.</summary>
        public static void AddToChoicelist(string languageName, DataSet languageDataset)
        {
            DataTable lists = languageDataset.Tables["List"];
            if (lists == null)
            {
                return;
            }

            foreach (DataRow listRow in lists.Rows)
            {
                ChoiceList choiceList = new ChoiceList { LanguageName = languageName, ListName = listRow["name"].ToString(), ChoiceItems = new List<ChoiceItem>() };
                foreach (DataRelation relation in lists.ChildRelations)
                {
                    foreach (DataRow itemRow in listRow.GetChildRows(relation))
                    {
                        choiceList.ChoiceItems.Add(new ChoiceItem { ItemName = itemRow["name"].ToString(), ItemValue = itemRow["value"].ToString() });
                    }
                }

                apisChoiceLists.Add(choiceList);
            }
        }

        /// <summary>Adds the languages the settings file allows.</summary>
        public static void PopulateAllowedLanguages(DataSet settingsDataset)
        {
            foreach (DataRow languageRow in settingsDataset.Tables["AllowedLanguage"].Rows)
            {
                apisAllowedLanguages.Add(new AllowedLanguage { LanguageName = languageRow["name"].ToString(), LanguageText = languageRow["text"].ToString() });
            }
        }

        private static Hashtable ReadKeys(DataSet languageDataset, string tableName)
        {
            Hashtable keys = new Hashtable();
            DataTable table = languageDataset.Tables[tableName];
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    keys[row["key"].ToString()] = row["value"].ToString();
                }
            }

            return keys;
        }
    }
}
