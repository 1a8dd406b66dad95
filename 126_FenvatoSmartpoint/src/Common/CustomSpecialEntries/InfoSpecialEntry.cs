/*
 * Gathers runtime, operating system, build, install and settings details into one message and
 * prints it in the stored pane. Install date, revision and user come from the installed data file
 * when it exists, and from a registry key otherwise. The version shown is CoreHelper's build
 * version, except on the registry path, where the executing assembly's version is used. Later
 * lines report memory use and the marketplace, incremental updates, environment and managed
 * communications settings.
 */
using System;
using System.Linq;
using Fenvato.Smartpoint.Controls;
using Microsoft.Win32;
using System.Reflection;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    class InfoSpecialEntry : ISpecialEntry
    {
        private TEControl teControl;
        public InfoSpecialEntry(TEControl teControl)
        {
            this.teControl = teControl;
        }
        public bool Execute()
        {
            // The first line names the current AppDomain, and the second gives the runtime version
            // from Environment.Version.
            string msg = string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoName, AppDomain.CurrentDomain.FriendlyName) + Environment.NewLine;
            msg = msg + string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoNetVersion, Environment.Version) + Environment.NewLine;

            OperatingSystem os = Environment.OSVersion;
            Version osVersion = os.Version;
            // VersionString already includes the platform name, while Version holds only the
            // numbers.
            msg = msg + string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoOSVersion, os.VersionString, osVersion) + Environment.NewLine;

            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = assembly.GetName();
            // These start empty, so if neither the data file nor the registry key is found, the
            // install line prints with a blank date, revision and user.
            string version = string.Empty;
            string date = string.Empty;
            string reversion = string.Empty;
            string user = string.Empty;

            // This is the default version; only the registry branch replaces it with the assembly
            // version.
            version = LoadSmartpoinVersion();

            //If there is an installed data file, get data from this
            if (Fenvato.Smartpoint.InstallationData.InstalledData.InstalledDataFileExists)
            {
                // Formatting with the invariant culture keeps the install date in the same form
                // whatever the user's regional settings.
                date = Fenvato.Smartpoint.InstallationData.InstalledData.Instance.InstallDate.ToString(System.Globalization.CultureInfo.InvariantCulture);
                reversion = Fenvato.Smartpoint.InstallationData.InstalledData.Instance.InstallVersion.ToString();
                user = Fenvato.Smartpoint.InstallationData.InstalledData.Instance.InstallUser;
            }
            //Else, fall back to getting data from the registry key
            else
            {
                version = assemblyName.Version.ToString();
                // The subkey under HKLM depends on IsPreview, so preview and regular installs read
                // separate keys; OpenSubKey returns null when the key is absent.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(InstallationData.InstalledData.IsPreview ? @"SOFTWARE\Fenvato\Smartpoint Preview" : @"SOFTWARE\Fenvato\Smartpoint");
                if (key != null)
                {
                    // Each value must be a string or absent; an absent value gives null, which
                    // string.Format prints as empty.
                    date = (string)key.GetValue(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoInstallDate);
                    reversion = (string)key.GetValue(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoReversion);
                    user = (string)key.GetValue(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoUser);
                    msg = msg + string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoNameAndVersion, assemblyName.Name, version) + Environment.NewLine;
                    msg = msg + string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoDateRevUser, date, reversion, user) + Environment.NewLine;
                }
            }

            // The name comes from the executing assembly, and the version from whichever source
            // was chosen above.
            msg = msg + string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoNameAndVersion, assemblyName.Name, version) + Environment.NewLine;
            msg = msg + string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoDateRevUser, date, reversion, user) + Environment.NewLine;
            msg = msg + string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoMemory, CoreHelper.Instance.GetSmartpointUsedMemory()) + Environment.NewLine;
            // These templates take the newline as a format argument instead of having it appended,
            // so each template decides where its line break goes, and a template without that
            // placeholder drops it.
            msg += string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoMarketplaceEnabled, (Properties.Settings.Default.MarketplaceEnabled ? ConfigExtensions.Usage_On_Label : ConfigExtensions.Usage_Off_Label), Environment.NewLine);
            // The marketplace environment line appears only when the marketplace is enabled.
            if (Properties.Settings.Default.MarketplaceEnabled)
            {
                msg += string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoMarketplaceEnvironment, GetCurrentMarketplaceEnvironment(), Environment.NewLine);
            }
            msg += string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoIncrementalUpdatesEnabled, (Properties.Settings.Default.IncrementalUpdatesEnabled ? ConfigExtensions.Usage_On_Label : ConfigExtensions.Usage_Off_Label), Environment.NewLine);
            msg += string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoVboxVersion, CoreHelper.Instance.GetCurrentEnvironment, Environment.NewLine);
            msg += string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfoUseManageCommunications, Properties.Settings.Default.UseManagedCommunications, Environment.NewLine);
           
            UIHelper.Instance.ShowMessageInTerminal(msg, teControl, true);

            return true;
        }

        /// <summary>
        /// Returns CoreHelper.SmartpoinBuildVersion unchanged; Execute uses it as the default
        /// version.
        /// </summary>
        private string LoadSmartpoinVersion()
        { 
            return CoreHelper.SmartpoinBuildVersion;
        }

        /// <summary>
        /// Reads the marketplace environment setting through MarketplaceHelper with null as the
        /// second argument; Execute calls this only when the marketplace is enabled.
        /// </summary>
        private string GetCurrentMarketplaceEnvironment()
        {
            return Fenvato.Smartpoint.CommonLibrary.Helpers.MarketplaceHelper.GetSettingValue(DesktopInstrumentation.CategoryNames.MarketplaceEnvironment, null);
        }
    }
}
