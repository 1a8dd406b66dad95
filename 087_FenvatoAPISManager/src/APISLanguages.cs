/*
 * Loads the language XML files and the settings file into LanguageManager's static caches, then
 * exposes those caches filtered by the current language code. CacheLanguages and
 * CacheAllowedLanguages read each file into a DataSet and hand it to LanguageManager. The
 * current-language properties read LanguageManager's collections and pick the entries whose
 * LanguageName equals CurrentLanguage, which defaults to "en". The caching methods must run before
 * these properties can return loaded data.
 */
#region standard namespace imports
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data; 
using System.Linq;
using System.IO;
using System.Reflection;
#endregion

namespace Fenvato.APISManager
{
  public static class APISLanguages
  {
    #region public properties
    /// <summary>
    /// A new value only affects later reads, because nothing in this class reloads data or rebinds
    /// controls.
    /// </summary>
    public static string CurrentLanguage { get { return currentLanguage ; } set { currentLanguage = value; } }
    private static string currentLanguage = "en";
    
    public static Language ApisCurrentLanguageResources
    {
      get
      {
        Language RetLanguage = new Language();

        // The match is case-sensitive, so "EN" does not find "en". When nothing matches, the
        // getter returns a fresh Language instead of failing.
        IEnumerable<Language> langItems = ApisLanguages.Where(language => language.LanguageName.Equals(currentLanguage));
        if (langItems != null && langItems.Count() >= 1)
        {
          RetLanguage = langItems.First();
        }

        return RetLanguage;
      }
    }
    public static Language ApisCurrentErrors
    {
      get
      {
        // Unlike the resources property, First throws InvalidOperationException when no error set
        // carries the current language name.
        return ApisErrors.Where(lang => lang.LanguageName.Equals(currentLanguage)).First();
      }
    }
    public static IEnumerable<ChoiceList> ApisCurrentChoiceLists
    {
      get
      {
        // ToList builds a new list on every read.
        return ApisChoiceLists.Where(lang => lang.LanguageName.Equals(currentLanguage)).ToList();
      }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Populates and maintains language settings for APIS in memory cache.
    /// </summary>
    public static void CacheLanguages()
    {
      string languagesPath = System.Configuration.ConfigurationSettings.AppSettings["LanguagesPath"] ?? string.Empty;
      // Without a LanguagesPath setting, the folder defaults to ApisXML\Languages beside the
      // executing assembly. For example, an assembly at X\Manager.dll gives X\ApisXML\Languages.
      if (languagesPath.Equals(string.Empty))
      {
        string executablePath = Assembly.GetExecutingAssembly().Location;
        executablePath = executablePath.Substring(0, executablePath.LastIndexOf("\\"));
        languagesPath = executablePath + "\\ApisXML\\Languages";
      }      

      DirectoryInfo languageFolder = new DirectoryInfo(languagesPath);
      foreach (FileInfo file in languageFolder.GetFiles("*.xml"))
      {
        DataSet dataset = new DataSet();
        dataset.ReadXml(file.FullName);

        // The language name comes from the file name with ".xml" removed, so en.xml is passed as
        // "en". The same DataSet feeds both the language cache and the choice-list cache.
        LanguageManager.AddToLanguages(file.Name.Replace(".xml", string.Empty), dataset);
        LanguageManager.AddToChoicelist(file.Name.Replace(".xml", string.Empty), dataset);
      }
    }       
    public static void CacheAllowedLanguages()
    {
      // This uses the same default ApisSettings.xml location that ApisSettings uses for country
      // codes and mappings.
      string codesFilePath = System.Configuration.ConfigurationSettings.AppSettings["ApisSettingsPath"] ?? string.Empty;
      if (codesFilePath.Equals(string.Empty))
      {
        string executablePath = Assembly.GetExecutingAssembly().Location;
        executablePath = executablePath.Substring(0, executablePath.LastIndexOf("\\"));
        codesFilePath = executablePath + "\\ApisXML\\ApisSettings.xml";
      }
      

      FileInfo languageSetting = new FileInfo(codesFilePath);

      if (languageSetting != null)
      {
        DataSet dataset = new DataSet();
        dataset.ReadXml(languageSetting.FullName);
        LanguageManager.PopulateAllowedLanguages(dataset);
      }
    }    
    #endregion

    #region Public exposures to LanguageManager Statics
    public static IEnumerable<Language> ApisLanguages
    {
      get
      {        
        return LanguageManager.ApisLanguages;
      }
    }
    public static IEnumerable<Language> ApisErrors
    {
      get
      {        
        return LanguageManager.ApisErrors;
      }
    }
    public static IEnumerable<ChoiceList> ApisChoiceLists
    {
      get
      {        
        return LanguageManager.ApisChoiceLists;
      }
    }
    public static IEnumerable<AllowedLanguage> ApisAllowedLanguages
    {
      get
      {        
        return LanguageManager.ApisAllowedLanguages;
      }
    }
    #endregion
  }
}
