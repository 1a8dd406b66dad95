using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Fenvato.Smartpoint.InstallationData;

namespace Fenvato.Smartpoint.Instrumentation
{
    /// <summary>
    /// Provides helper methods to obtain information about installed software.
    /// </summary>
    internal class InstalledVersionHelper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstalledVersionHelper"/> class.
        /// </summary>
        public InstalledVersionHelper()
        {
        }

        /// <summary>
        /// Returns the string of the installed Elsavan Desktop (GDex/MUI) version
        /// </summary>
        /// <returns>The productversion of the installed Elsavan Desktop Executable</returns>
        public static string GetInstalledElsavanDesktopVersion()
        {
            // find the main GD ini file, which gives us the install location
            string strGdIniPath = Environment.GetEnvironmentVariable("USERPROFILE") + @"\galdesk.ini";
            // Returns an empty string when the INI file, its DirBase entry or the executable is
            // missing.
            string strInstalledGdMuiPath = string.Empty;
            string strInstalledGdVersion = string.Empty;
            if (File.Exists(strGdIniPath))
            {
                IniHelper iniGdFile = new IniHelper(strGdIniPath);

                // get the current Elsavan Desktop install directory
                string strInstalledGdDirPath = iniGdFile.IniReadValue("DirectoryInformation", "DirBase");
                // now we append the executable name to this path to determine the full install path of the Desktop executable
                strInstalledGdMuiPath = strInstalledGdDirPath + @"\galdesk.gdex";
                // The path is never empty here since a suffix was appended; a missing DirBase
                // gives a path like "\galdesk.gdex" that simply fails the existence check.
                if (!string.IsNullOrEmpty(strInstalledGdMuiPath) && File.Exists(strInstalledGdMuiPath))
                {
                    // get the version of this file
                    var gdMuiFileVersion = FileVersionInfo.GetVersionInfo(strInstalledGdMuiPath);
                    strInstalledGdVersion = gdMuiFileVersion.ProductVersion;
                }
            }
            return strInstalledGdVersion;
        }

        public static Version GetInstalledSmartpointVersion()
        {
            // The installed data file wins; the registry is only consulted when that file is
            // absent.
            if (InstalledData.InstalledDataFileExists)
            {
                return InstalledData.Instance.CurrentVersion;
            }

            //If the installed data xml file does not exist this could be a new installation that has not been restarted yet
            RegistryKey localMachine = Registry.LocalMachine;
            // Preview and regular installs keep their version under different registry keys.
            RegistryKey smartpointRegistryKey = InstalledData.IsPreview ? localMachine.OpenSubKey(@"SOFTWARE\Fenvato\SmartpointPreview") : localMachine.OpenSubKey(@"SOFTWARE\Fenvato\Smartpoint");

            if (smartpointRegistryKey == null)
            {
                //If the key is null, no applicable registry entry was found, so just return an empty version
                return new Version();
            }

            var smartpointVersion = smartpointRegistryKey.GetValue("CurrentVersion");

            if (smartpointVersion == null)
            {
                //If the subkey returned null, just return an empty version
                return new Version();
            }

            // Throws if the registry string is not a parseable version.
            return new Version(smartpointVersion.ToString());
        }
    }
}
