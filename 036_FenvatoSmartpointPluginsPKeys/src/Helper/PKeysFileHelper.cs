/*
 * Locates and maintains the XML file that holds the PKeys. Depending on settings and the current
 * Gds, the file is either a per-user file or the file named in an external config file. The
 * per-user file is seeded from a default copy on first use, and its path is kept in the plugin
 * settings. The external config file is found through a COM-registered loader. GetPKeysXmlPath
 * resolves the path for reading and UpdatePKeysXmlPath stores a new one, and both choose the side
 * with the same three conditions. On the external side each read also copies that file over the
 * per-user file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Xml;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.Smartpoint.Plugins.PKeys.Properties;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.PKeys.Helper
{
    internal static class PKeysFileHelper
    {
        internal static string GetPKeysXmlPath()
        {
            string pkeysXmlPath = string.Empty;

            // Managed communications, the Garrino host or a hidden desktop all use the per-user
            // file; otherwise the path named in the Focalpoint settings is used.
            if (Fenvato.Smartpoint.Properties.Settings.Default.UseManagedCommunications
                || UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Garrino)
                || Fenvato.Smartpoint.Properties.Settings.Default.HideDesktop)
            {
                // Missing per-user files are seeded here, so after this returns the file exists.
                pkeysXmlPath = GetSmartpointConfigFilePath();
            }
            else
            {
                // May be empty if the external config file is missing or has no
                // DeviceSettingsFileName entry; the copy below runs either way.
                pkeysXmlPath = GetFocalpointPKeysXmlPath();
                // The caller still receives the external path, not the per-user copy.
                UpdateSmartpointPKeysFromFocalpointPKeys();
            }

            return pkeysXmlPath;
        }

        internal static void UpdateSmartpointPKeysFromFocalpointPKeys()
        {
            // Both lookups sit outside the try, so a COM failure while finding the external config
            // or a failed seed copy propagates to the caller instead of being logged.
            string focalPKeysFilePath = GetFocalpointPKeysXmlPath();
            string smartPKeysFilePath = GetSmartpointConfigFilePath();

            try
            {
                // Nothing is copied when the source file is missing, the target path is empty or
                // both paths are the same, since File.Copy cannot copy a file onto itself.
                if (File.Exists(focalPKeysFilePath))
                {
                    if (!string.IsNullOrEmpty(smartPKeysFilePath))
                    {
                        // This allows the local .NET application to overwrite the PKeys file from FP.
                        if (focalPKeysFilePath != smartPKeysFilePath)
                        {
                            // overwrite is true, so an existing per-user file, including one just
                            // seeded by GetSmartpointConfigFilePath, is replaced.
                            File.Copy(focalPKeysFilePath, smartPKeysFilePath, true);
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException exe)
            {
                Tracing.LogError(exe, smartPKeysFilePath + NonLocalizableResource.UNAUTHORIZED);
            }
            catch (IOException exe)
            {
                Tracing.LogError(exe, smartPKeysFilePath + NonLocalizableResource.UNABLE_TO_OVERWRITE);
            }
        }

        private static string GetFocalpointPKeysXmlPath()
        {
            string focalPointConfigFilePath = GetFocalPointConfigFilePath();
            string pKeysXmlPath = string.Empty;

            if (File.Exists(focalPointConfigFilePath))
            {
                XmlDocument fpConfigFileXML = new XmlDocument();
                // Load errors such as malformed XML are not caught here.
                fpConfigFileXML.Load(focalPointConfigFilePath);
                // Every matching node is visited and each one assigns pKeysXmlPath, so the last
                // DeviceSettingsFileName in document order wins; with none the result stays empty.
                foreach (System.Xml.XPath.XPathNavigator item in fpConfigFileXML.CreateNavigator().Select("//FPUI.My.MySettings/DeviceSettingsFileName"))
                {
                    pKeysXmlPath = item.Value;
                }
            }
            else
            {
                Tracing.LogWarning("Focalpoint Config File: '" + NonLocalizableResource.NOT_EXIST);
            }

            return pKeysXmlPath;
        }

        internal static void UpdatePKeysXmlPath(string pKeysXmlPath)
        {
            // Same three conditions as GetPKeysXmlPath, so a new path is written to the side that
            // reads it.
            if (Fenvato.Smartpoint.Properties.Settings.Default.UseManagedCommunications
                || Fenvato.Smartpoint.Properties.Settings.Default.HideDesktop
                || UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Garrino))
            {
                UpdateSmartpointPKeysXmlPath(pKeysXmlPath);
            }
            else
            {
                UpdateFocalpointPKeysXmlPath(pKeysXmlPath);
            }
        }

        private static void UpdateFocalpointPKeysXmlPath(string pKeysXmlPath)
        {
            string focalpointConfigFilePath = GetFocalPointConfigFilePath();
            try
            {
                if (!string.IsNullOrEmpty(focalpointConfigFilePath))
                {
                    if (File.Exists(focalpointConfigFilePath))
                    {
                        XmlDocument fpConfigFileXML = new XmlDocument();
                        fpConfigFileXML.Load(focalpointConfigFilePath);
                        // Every matching node gets the new path, and the file is saved even when
                        // no node matched.
                        foreach (System.Xml.XPath.XPathNavigator item in fpConfigFileXML.CreateNavigator().Select("//FPUI.My.MySettings/DeviceSettingsFileName"))
                        {
                            item.SetValue(pKeysXmlPath);
                        }

                        fpConfigFileXML.Save(focalpointConfigFilePath);
                    }
                }
            }
            catch (UnauthorizedAccessException exe)
            {
                // Only access and I/O failures are reported, with a message box and a log entry;
                // other exceptions, such as malformed XML, propagate.
                UIHelper.Instance.ShowMessageBox(
                    string.Format(Fenvato.Smartpoint.Plugins.PKeys.Properties.Resources.PKEYS_UNABLE_TO_UPDATE, focalpointConfigFilePath, NonLocalizableResource.UNAUTHORIZED),
                    MessageBoxImage.Hand);
                Tracing.LogError(exe, focalpointConfigFilePath + NonLocalizableResource.UNAUTHORIZED);
            }
            catch (IOException exe)
            {
                UIHelper.Instance.ShowMessageBox(
                    string.Format(Fenvato.Smartpoint.Plugins.PKeys.Properties.Resources.PKEYS_UNABLE_TO_UPDATE, focalpointConfigFilePath, NonLocalizableResource.UNABLE_TO_OVERWRITE),
                    MessageBoxImage.Hand);
                Tracing.LogError(exe, focalpointConfigFilePath + NonLocalizableResource.UNABLE_TO_OVERWRITE);
            }
        }

        /// <summary>
        /// Garrino keeps its own path setting, so one host never overwrites the other host's file
        /// path.
        /// </summary>
        private static void UpdateSmartpointPKeysXmlPath(string pKeysXmlPath)
        {
            if (UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Garrino))
            {
                Fenvato.Smartpoint.Plugins.PKeys.Properties.Settings.Default.PKeysFilePath1J = pKeysXmlPath;
            }
            else
            {
                Fenvato.Smartpoint.Plugins.PKeys.Properties.Settings.Default.PKeysFilePath = pKeysXmlPath;
            }

            // Save persists the value before Reload refreshes the settings from storage, so
            // GetSmartpointConfigFilePath sees the saved path.
            Fenvato.Smartpoint.Plugins.PKeys.Properties.Settings.Default.Save();
            Fenvato.Smartpoint.Plugins.PKeys.Properties.Settings.Default.Reload();
        }

        private static string GetFocalPointConfigFilePath()
        {
            // The loader is a COM class found by ProgID; if it is not registered,
            // GetTypeFromProgID returns null and CreateInstance throws, so the external-file paths
            // depend on that registration.
            Tracing.LogVerbose(NonLocalizableResource.CALL_EXTERNAL_EXE);

            // Create a type that represents the Console application COM object
            Type fpConfigFileLoaderType = Type.GetTypeFromProgID("Fenvato.Focalpoint.FPConfigFilePath");

            // Create an instance of the Console application COM object
            object fpConfigFileLoader = Activator.CreateInstance(fpConfigFileLoaderType);

            // Late-bound property reads on the COM object: if ConfigFileLoaderPath names an
            // existing folder F, the config file is F\Config; otherwise ConfigFilePath plus
            // \Config is used without checking that it exists.
            string snapshotFolder = (string)fpConfigFileLoaderType.InvokeMember(
                "ConfigFileLoaderPath", System.Reflection.BindingFlags.GetProperty, null, fpConfigFileLoader, null, CultureInfo.InvariantCulture);

            string sConfigFilePath = string.Empty;

            // A null or missing folder makes Directory.Exists false, which falls back to
            // ConfigFilePath.
            if (Directory.Exists(snapshotFolder))
            {
                sConfigFilePath = snapshotFolder + @"\Config";
            }
            else
            {
                sConfigFilePath = (string)fpConfigFileLoaderType.InvokeMember(
                   "ConfigFilePath", System.Reflection.BindingFlags.GetProperty, null, fpConfigFileLoader, null, CultureInfo.InvariantCulture) + @"\Config";
            }

            Tracing.LogVerbose(string.Format(CultureInfo.InvariantCulture, NonLocalizableResource.LOADING_CONFIG_FILE, sConfigFilePath));
            return sConfigFilePath;
        }

        private static string GetSmartpointConfigFilePath()
        {
            // Gds.Garrino and the other Gds keep separate stored paths and default file names.
            string userPKeysPath = UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Garrino)
                ? Fenvato.Smartpoint.Plugins.PKeys.Properties.Settings.Default.PKeysFilePath1J
                : Fenvato.Smartpoint.Plugins.PKeys.Properties.Settings.Default.PKeysFilePath;

            // The default folder sits under local application data and is named after
            // ApplicationData.CompanyName.
            string userPKeysFolder = Path.Combine(InstalledData.LocalAppDataFolder.FullName, ApplicationData.CompanyName);
            string userPKeysFileName = UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Garrino)
                ? NonLocalizableResource.PKEYS_XML_1J_FILENAME
                : NonLocalizableResource.PKEYS_XML_FILENAME;

            // User config path does not exist => defines the default value
            if (string.IsNullOrEmpty(userPKeysPath))
            {
                // The default is computed on each call and is not written back to the settings.
                userPKeysPath = Path.Combine(userPKeysFolder, userPKeysFileName);
            }

            // Copy the default pkeys if it does not exist
            if (!File.Exists(userPKeysPath))
            {
                // Creates the folder in LocalAppData the first time
                if (!Directory.Exists(userPKeysFolder))
                {
                    // Only the default folder is created, so a stored custom path must point into
                    // an existing folder or the copy throws DirectoryNotFoundException, which this
                    // class does not catch.
                    Directory.CreateDirectory(userPKeysFolder);
                }

                // The seed is always the non-Garrino default file, even when the target is the Garrino
                // file name. File.Copy will not overwrite an existing file.
                File.Copy(NonLocalizableResource.DATA_DIR + NonLocalizableResource.PKEYS_XML_FILENAME, userPKeysPath);
            }

            return userPKeysPath;
        }
    }
}
