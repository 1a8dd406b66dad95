/*
 * Builds the named folder paths a package manifest can refer to, then hands them to a file manager
 * for the package folder. The constructor fills one dictionary in a fixed order: first Elsavan
 * desktop folders read through a COM location object, then Smartpoint folders from the registry
 * and the user's application data folders. Values are trimmed of a trailing backslash where they
 * are read, and a final pass appends a separator to any non-empty value that lacks one, so missing
 * folders stay empty. Errors while finding Elsavan are swallowed, but an error in the Smartpoint
 * step is not caught here and leaves the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace Fenvato.Marketplace.Manifest
{
    public class PackageManifestContext
    {
        public PackageFileManager FileManager { get; private set; }

        public ManifestVariables Variables { get; private set; }

        /// <summary>
        /// Variables is set before the file manager is constructed, so the context handed to
        /// PackageFileManager already carries them; isPreview changes only the per-user folders.
        /// </summary>
        public PackageManifestContext(string folder, bool isPreview)
        {
            var variables = new Dictionary<string, string>();

            InitializeVariables(variables, isPreview);

            Variables = new ManifestVariables(variables);

            FileManager = new PackageFileManager(folder, this);
        }

        private void InitializeVariables(Dictionary<string, string> variables, bool isPreview)
        {
            InitElsavanVariables(variables);
            InitSmartpointVariables(variables, isPreview);

            // Ensure all variables end in a trailing '\'
            string[] keys = variables.Keys.ToArray();
            // Iterates a copy of the keys because assigning through the indexer while enumerating
            // Keys would invalidate the enumerator.
            foreach (string key in keys)
            {
                // Empty values stay empty and get no separator. For example,
                // "C:\Fenvato\Smartpoint" becomes "C:\Fenvato\Smartpoint\".
                if (!string.IsNullOrEmpty(variables[key])
                    && !variables[key].EndsWith(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture)))
                {
                    variables[key] = variables[key] + Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        private void InitSmartpointVariables(Dictionary<string, string> variables, bool isPreview)
        {
            // If the key is missing, both registry-based variables stay empty strings, and the
            // trailing-separator pass keeps them empty.
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Fenvato\\Smartpoint");

            string targetDir = string.Empty;
            string wixInstallPath = string.Empty;
            if (key != null)
            {
                object targetDirObject = key.GetValue("SmartpointDir");
                object wixPathObject = key.GetValue("InstallDir");
                if (wixPathObject != null)
                {
                    wixInstallPath = wixPathObject.ToString();
                }

                // SmartpointDir wins; without it the folder falls back to InstallDir, e.g. only
                // InstallDir "D:\Apps\SP\" gives both variables "D:\Apps\SP".
                targetDir = targetDirObject != null ? targetDirObject.ToString() : wixInstallPath;

                // remove the trailing '\' *IF* there is one
                if (targetDir.EndsWith("\\"))
                {
                    // Only one trailing backslash is removed; InitializeVariables adds the
                    // separator back for every non-empty variable.
                    targetDir = targetDir.Substring(0, targetDir.Length - 1);
                }

                if (wixInstallPath.EndsWith("\\"))
                {
                    wixInstallPath = wixInstallPath.Substring(0, wixInstallPath.Length - 1);
                }
            }

            AddVariable("SmartpointFolder", targetDir, variables);
            AddVariable("SmartpointWixTargetFolder", wixInstallPath, variables);
            // A preview context uses a separate per-user folder under the roaming application data
            // folder.
            string localUserFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                isPreview ? @"Fenvato.Preview\Smartpoint" : @"Fenvato\Smartpoint");
            AddVariable("SmartpointLocalUserFolder", localUserFolder, variables);
            string commonDataFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                @"Fenvato\Smartpoint");
            AddVariable("SmartpointCommonDataFolder", commonDataFolder, variables);

            // Core and Custom sit under the per-user folder, so they follow the preview choice
            // too.
            string coreInstallLocation = Path.Combine(localUserFolder, "Core");
            AddVariable("SmartpointCoreInstallLocation", coreInstallLocation, variables);
            string customInstallLocation = Path.Combine(localUserFolder, "Custom");
            AddVariable("SmartpointCustomInstallLocation", customInstallLocation, variables);
        }

        private void InitElsavanVariables(Dictionary<string, string> variables)
        {
            try
            {
                // A null type means the ProgID is not registered, and in that case no Desktop
                // variables are added.
                Type elsavanLocationManager = Type.GetTypeFromProgID("LocationMgr.Dirs");
                if (elsavanLocationManager == null)
                {
                    // Elsavan likely not installed on this box -> can't continue so just return
                    return;
                }

                // Any exception from here on is swallowed below, so variables added before the
                // failure remain and the rest are absent.
                object locationManager = Activator.CreateInstance(elsavanLocationManager);

                string elsavanCurUserFolder = SingleElsavanDesktopFolder("CurrentUserDir", elsavanLocationManager, locationManager);
                AddVariable("DesktopCurrentUserFolder", elsavanCurUserFolder, variables);
                string elsavanDataFolder = SingleElsavanDesktopFolder("DataDir", elsavanLocationManager, locationManager);
                AddVariable("DesktopDataFolder", elsavanDataFolder, variables);
                string elsavanMachineFolder = SingleElsavanDesktopFolder("MachineDir", elsavanLocationManager, locationManager);
                AddVariable("DesktopMachineFolder", elsavanMachineFolder, variables);
                string elsavanSoftwareFolder = SingleElsavanDesktopFolder("SWDIR", elsavanLocationManager, locationManager);
                AddVariable("DesktopSoftwareFolder", elsavanSoftwareFolder, variables);
                string elsavanWstnFolder = SingleElsavanDesktopFolder("WSTN", elsavanLocationManager, locationManager);
                AddVariable("DesktopWstnFolder", elsavanWstnFolder, variables);
            }
            catch (Exception)
            {
                // Elsavan may not be installed so ignore
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate name, so each variable name can be added only once
        /// per context.
        /// </summary>
        private void AddVariable(string name, string value, Dictionary<string, string> variables)
        {
            variables.Add(name, value);
        }

        // Grab a specific path from Elsavan (ensuring no trailing '\')
        private static string SingleElsavanDesktopFolder(string name, Type type, object instance)
        {
            try
            {
                // Reads the named COM property by late binding; a null result makes ToString
                // throw, and the catch turns that into an empty string.
                string fullPath = type.InvokeMember(name, System.Reflection.BindingFlags.GetProperty, null, instance, null, CultureInfo.InvariantCulture).ToString();
                // A path that does not exist on disk yields an empty string instead of the
                // reported value.
                if (Directory.Exists(fullPath))
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(fullPath);
                    // DirectoryInfo normalizes the path and any trailing backslash is cut, e.g.
                    // "C:\Data\" returns "C:\Data".
                    return dirInfo.FullName.EndsWith("\\") ? dirInfo.FullName.Substring(0, dirInfo.FullName.Length - 1) : dirInfo.FullName;
                }
            }
            catch (Exception)
            {
                // pass through
            }
            return string.Empty;
        }
    }
}
