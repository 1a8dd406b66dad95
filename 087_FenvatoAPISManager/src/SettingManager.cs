/*
 * Loads the APIS settings XML into two static caches: country codes as a list, and section
 * mappings as a table from name to template. ApisSettings resolves the file path from the
 * ApisSettingsPath setting, or from ApisXML\ApisSettings.xml beside the assembly. It reads the
 * file into a DataSet and passes it to SettingManager, whose getters return the live caches.
 * CacheMappings must run before any code reads a mapping.
 */
#region namespace imports
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
#endregion

namespace Fenvato.APISManager
{
  public static class ApisSettings
  {
    #region public properties
    public static IEnumerable<string> ThreeLetterCodes
    {
      get { return SettingManager.ThreeLetterCodes; }
    }
    public static Hashtable Mappings
    {
      get { return SettingManager.Mappings; }
    }
    #endregion

    #region public methods    
    /// <summary>
    /// Populate and cache Contry codes.
    /// </summary>
    public static void CacheThreeLetterCodes()
    {
      string codesFilePath = System.Configuration.ConfigurationSettings.AppSettings["ApisSettingsPath"] ?? string.Empty;
      if (codesFilePath.Equals(string.Empty))
      {
        string executablePath = Assembly.GetExecutingAssembly().Location;
        executablePath = executablePath.Substring(0, executablePath.LastIndexOf("\\"));
        codesFilePath = executablePath + "\\ApisXML\\ApisSettings.xml";
      }

      FileInfo codesSetting = new FileInfo(codesFilePath);
      if (codesSetting != null)
      {
        DataSet dataset = new DataSet();
        dataset.ReadXml(codesSetting.FullName);
        // Codes are read from the "value" column of the "Code" table. If that table is missing,
        // Tables returns null and the loop throws.
        SettingManager.PopulateThreeLetterCodes(dataset);
      }         
    }

    /// <summary>
    /// Populate and cache Mapping informations.
    /// </summary>
    public static void CacheMappings()
    {
      string codesFilePath = System.Configuration.ConfigurationSettings.AppSettings["ApisSettingsPath"] ?? string.Empty;
      if (codesFilePath.Equals(string.Empty))
      {
        string executablePath = Assembly.GetExecutingAssembly().Location;
        executablePath = executablePath.Substring(0, executablePath.LastIndexOf("\\"));
        codesFilePath = executablePath + "\\ApisXML\\ApisSettings.xml";
      }

      FileInfo codesSetting = new FileInfo(codesFilePath);
      if (codesSetting != null)
      {
        DataSet dataset = new DataSet();
        dataset.ReadXml(codesSetting.FullName);
        SettingManager.PopulateMappings(dataset);
      }
    }
    #endregion
  }

  public static class SettingManager
  {
    #region private variables
    /// <summary>
    /// Entries are only ever appended, so caching the codes twice repeats each code.
    /// </summary>
    private static List<string> threeLetterCodes = new List<string>();
    private static Hashtable mappings = new Hashtable();
    #endregion

    #region public properties
    public static IEnumerable<string> ThreeLetterCodes
    {
      // AsEnumerable returns the same list, so callers also see codes added later.
      get { return threeLetterCodes.AsEnumerable(); }
    }
    public static Hashtable Mappings
    {
      // The returned Hashtable is the cache itself, so changes made through it affect every
      // reader.
      get { return mappings; }
    }
    #endregion

    #region public methods
    /// <summary>
    /// Adds the country codes of the settings dataset to the cache.
    /// </summary>
    public static void PopulateThreeLetterCodes(DataSet codesDataset)
    {
      foreach (DataRow codeRow in codesDataset.Tables["Code"].Rows)
      {
        string code = codeRow["value"].ToString();
        threeLetterCodes.Add(code);
      }
    }

    /// <summary>
    /// Adds the section mappings of the settings dataset to the cache.
    /// </summary>
    public static void PopulateMappings(DataSet codesDataset)
    {
      foreach (DataRow sectionRow in codesDataset.Tables["Section"].Rows)
      {
        // Each "Section" row supplies a "name" key and a "mapping" value, both converted with
        // ToString.
        string sectionName = sectionRow["name"].ToString();
        string sectionMapping = sectionRow["mapping"].ToString();
        // A repeated section name, either within one file or when CacheMappings runs a second
        // time, replaces the earlier mapping.
        mappings[sectionName] = sectionMapping;
      }
    }
    #endregion
  }
}
