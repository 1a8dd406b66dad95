/*
 * Builds and queries an in-memory list of plugin license entries, and finds plugin files on disk.
 * Loading runs once, in a fixed order: licenses from an embedded XML catalog, then XML files in a
 * Licenses folder beside the assembly, then per-Guid subkeys under the current-user and
 * local-machine registry roots. Each license passes through ProcessLicenseCertification, which
 * checks its signature and tags the entry Certified, Tempered, Duplicated or Overrided. Every
 * source except the local machine may override earlier entries for the same Guid, so the call
 * order decides which entry wins. The query methods filter that shared list by status and license
 * flags, and the rest read a global installation path from the registry and collect candidate
 * plugin files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Win32;
using Fenvato.Marketplace.Common;
using Fenvato.Marketplace.Common.Cryptography;
using Fenvato.Marketplace.Services.Interface.Authentication;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Helpers.Core
{
    public class PluginHelper
    {
        /// <summary>
        /// Backing field for the lazily created singleton returned by Instance.
        /// </summary>
        private static PluginHelper instance;

        private const int SW_RESTORE = 9;

        /// <summary>
        /// Registry path, relative to a hive root, whose subkeys are named by plugin license Guids;
        /// it is used under both the current user and the local machine.
        /// </summary>
        private const string RootKeyName = "Software\\Fenvato\\Smartpoint\\Plugins";

        /// <summary>
        /// Set by LoadCertificationInfo so that later calls return at once; entries are only added
        /// to the list while loading.
        /// </summary>
        private bool loaded;

        /// <summary>
        /// Every license seen while loading stays here, including Tempered, Duplicated and
        /// Overrided ones, so the getters below must filter by CertStatus.
        /// </summary>
        private readonly List<PluginInfo> pluginsInfo;

        // prevent instantiation
        private PluginHelper()
        {
            this.pluginsInfo = new List<PluginInfo>();
            this.loaded = false;

            // When the marketplace setting is off the list stays empty until LoadCertificationInfo
            // is called directly, and PluginIsCertified then answers true for every plugin.
            if (this.IsMarketPlaceEnabled)
            {
                LoadCertificationInfo();
            }
        }

        /// <summary>
        /// Created on first access; the constructor may read the catalog, the Licenses folder and
        /// the registry, so the first access can be slow.
        /// </summary>
        public static PluginHelper Instance => instance ?? (instance = new PluginHelper());

        /// <summary>
        ///     Gets a value indicating whether is market place installed.
        /// </summary>
        /// <value>
        ///     <c>true</c> if is market place installed; otherwise, <c>false</c>.
        /// </value>
        public bool IsMarketPlaceInstalled => this.pluginsInfo.Any(p =>
                                                                       p.CertStatus == PluginInfo.PluginCertStatus.Certified
                                                                       && p.IsLicensed
                                                                       && p.PluginLicense.Guid == new Guid("45E47921-4C47-42E4-B42F-D9F85E473466"));

        /// <summary>
        /// These properties read the application settings on each access, but the constructor
        /// checks MarketplaceEnabled only once, when the instance is created.
        /// </summary>
        public bool IsMarketPlaceEnabled => Settings.Default.MarketplaceEnabled;

        public bool IsTerminalServicesEnabled => Settings.Default.CheckTerminalServices;

        public bool AreIncrementalUpdatesEnabled => Settings.Default.IncrementalUpdatesEnabled;

        /// <summary>
        /// Returns true when the marketplace is disabled, or when the logged-in user is in
        /// ProSupervisor mode. Otherwise the plugin counts as certified only if some loaded entry
        /// has the same license Guid and Metadata.
        /// </summary>
        internal bool PluginIsCertified(PluginInfo plugin)
        {
            if (!Settings.Default.MarketplaceEnabled)
            {
                return true;
            }

            var isCertified = true;
            if (!MarketplaceLoginHelper.Instance.IsLoggedUser
                || MarketplaceLoginHelper.Instance.LoginData.LoginMode != LoginModes.ProSupervisor)
            {
                // The search ignores CertStatus, so a Tempered, Duplicated or Overrided entry with
                // matching Guid and Metadata also makes the plugin count as certified.
                var info = this.pluginsInfo.FirstOrDefault(
                    p =>
                        p.PluginLicense.Guid == plugin.PluginLicense.Guid
                        && p.PluginLicense.Metadata == plugin.PluginLicense.Metadata);

                isCertified = info != null;
            }

            return isCertified;
        }

        /// <summary>
        /// Saves the license under the current-user root, creating the key if it is absent. The
        /// in-memory list is not updated, and because loaded stays true, a later
        /// LoadCertificationInfo call will not reread it.
        /// </summary>
        public void WriteLicense(License info)
        {
            var root = Registry.CurrentUser;
            // Opened writable because LicenseRepository.Save writes to this key.
            var key = root.OpenSubKey(RootKeyName, true);

            if (key == null)
            {
                key = root.CreateSubKey(RootKeyName);
            }

            var repository = new LicenseRepository(key);
            repository.Save(info);
        }

        /// <summary>
        /// Deletes the whole current-user plugin tree, including every stored license subkey; the
        /// in-memory list is left as it is.
        /// </summary>
        public void ClearLicenseData()
        {
            var root = Registry.CurrentUser;
            root.DeleteSubKeyTree(RootKeyName);
        }

        /// <summary>
        /// Runs once per instance: the embedded catalog and external files are read first, then the
        /// current-user and local-machine registry entries. Only the local-machine pass uses
        /// canOverride false, so a Guid already loaded from an earlier source becomes Duplicated
        /// there instead of replacing it.
        /// </summary>
        public void LoadCertificationInfo()
        {
            if (loaded)
            {
                return;
            }

            var timer = new Stopwatch();
            timer.Start();

            // Load Plugins from embeded resource
            LoadFromEmbeddedFile();

            // Load Plugins from External Files
            LoadFromExternalFiles();

            // Loading registry info
            LicenseRepository repository = null;

            var rootUser = Registry.CurrentUser;
            var rootMachine = Registry.LocalMachine;

            RegistryKey keyMachine = rootMachine.OpenSubKey(RootKeyName, false);
            RegistryKey keyUser = rootUser.OpenSubKey(RootKeyName, false);

            // With neither registry key present, loading ends after the file sources; with only
            // the machine key present, the code falls through to the machine pass below.
            if (keyUser == null)
            {
                Tracing.LogWarning("Not registry data found for user in plugins path");
                if (keyMachine == null)
                {
                    loaded = true;

                    return;
                }
            }
            else
            {
                repository = new LicenseRepository(keyUser);
                foreach (var pluginKeyName in keyUser.GetSubKeyNames())
                {
                    // Subkey names that are not Guids are skipped inside LoadPluginCertification.
                    this.LoadPluginCertification(pluginKeyName, repository, PluginInfo.PluginLicenseSource.RegistryHKLU);
                }
            }

            if (keyMachine == null)
            {
                Tracing.LogWarning("Not registry data found for user in plugins path");
                loaded = true;
            }
            else
            {
                repository = new LicenseRepository(keyMachine);
                foreach (var pluginKeyName in keyMachine.GetSubKeyNames())
                {
                    this.LoadPluginCertification(pluginKeyName, repository, PluginInfo.PluginLicenseSource.RegistryHKLM);
                }

                loaded = true;

                timer.Stop();
            }
        }

        /// <summary>
        /// Loads the from external files.
        /// </summary>
        private void LoadFromExternalFiles()
        {
            Tracing.LogVerbose("Searching for external Plugins licenses");

            // The folder is resolved beside the executing assembly, not the current working
            // directory.
            var licensesPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Licenses");

            if (!Directory.Exists(licensesPath))
            {
                Tracing.LogVerbose(string.Format("Plugins licenses path {0} does not exist", licensesPath));
                return;
            }

            Tracing.LogVerbose(string.Format("Loading external Plugins licenses from path {0}", licensesPath));

            // Only top-level files matching this name pattern are read; other XML files in the
            // folder are ignored.
            var licenseFiles = Directory.GetFiles(licensesPath, "Fenvato_License_*.xml");

            foreach (var licenseFile in licenseFiles)
            {
                try
                {
                    Tracing.LogVerbose(string.Format("Processing external Plugins license {0}", licenseFile));

                    var xmlLicense = File.ReadAllText(licenseFile);

                    var licenseData = License.FromXml(xmlLicense);

                    // External files may override embedded catalog entries: an embedded entry with
                    // the same Guid is marked Overrided before the file's license is checked and
                    // added.
                    this.ProcessLicenseCertification(licenseData, true, PluginInfo.PluginLicenseSource.External);
                }
                catch (Exception ex)
                {
                    // One unreadable or malformed file is logged and skipped, and the rest are
                    // still processed. The count logged after the loop is the number of matching
                    // files, not the number loaded.
                    Tracing.LogError(ex, "External Licence File is bad. It could be corrupted, has a bad encoding or is NOT properly formatted for liscense. File:", new object[]
                                                                                                                           {
                                                                                                                               licenseFile
                                                                                                                           });
                }
            }

            Tracing.LogVerbose(string.Format("Loaded {0} license from external files", licenseFiles.Length));
        }


        /// <summary>
        /// Loads the from embedded file.
        /// </summary>
        private void LoadFromEmbeddedFile()
        {
             var assembly = Assembly.GetExecutingAssembly();

            XDocument doc;
            // The catalog is a manifest resource of this assembly, identified by its full resource
            // name.
            using (var stream = assembly.GetManifestResourceStream("Fenvato.Smartpoint.Plugins.Catalog.xml"))
            {
                doc = XDocument.Load(stream);
            }

            if (doc.Root == null)
            {
                return;
            }

            // Each license element is parsed on its own, so one bad element does not stop the
            // others from loading.
            foreach (var element in doc.Root.Elements("license"))
            {
                License licenseData = null;

                try
                {
                    licenseData = License.FromXml(element.ToString());

                    // canOverride is true here, so a second catalog element with an already loaded
                    // Guid marks the first entry Overrided.
                    ProcessLicenseCertification(licenseData, true, PluginInfo.PluginLicenseSource.Embedded);
                }
                catch (Exception ex)
                {
                    // A null licenseData means License.FromXml itself failed; otherwise parsing
                    // worked and ProcessLicenseCertification threw.
                    if (licenseData == null)
                    {
                        Tracing.LogError(ex, "Embeded license file has an unknow format. Snipplet: " + element.ToString());
                    }
                    else
                    {
                        Tracing.LogError(ex, "Embeded license file has a wrong format for an already loaded license. License Guid: " + licenseData.Guid);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the license stored under a Guid-named subkey. Override is allowed only for the
        /// current-user source: with canOverride false, a machine entry whose Guid already has a
        /// Certified or Tempered entry becomes Duplicated.
        /// </summary>
        private void LoadPluginCertification(string pluginKeyName, LicenseRepository repository, PluginInfo.PluginLicenseSource sourceToSet)
        {
            Guid pluginGuid;
            if (!Guid.TryParse(pluginKeyName, out pluginGuid))
            {
                return;
            }

            var license = repository.Load(pluginGuid);
            // Example: a Guid found in the embedded catalog and again under the current user gives
            // an Overrided embedded entry plus a newly checked user entry. If the same Guid also
            // appears under the local machine, that machine entry is added as Duplicated.
            ProcessLicenseCertification(license, sourceToSet == PluginInfo.PluginLicenseSource.RegistryHKLU, sourceToSet);
        }

        /// <summary>
        /// Processes the license certification.
        /// </summary>
        /// <param name="license">The license.</param>
        /// <param name="canOverride">if set to <c>true</c> [can override].</param>
        /// <param name="sourceToSet">The source to set.</param>
        private void ProcessLicenseCertification(License license, bool canOverride, PluginInfo.PluginLicenseSource sourceToSet)
        {
            Tracing.LogVerbose(string.Format("Process license certification. Guid:{0} canOverride:{1}", license.Guid, canOverride));

            // Get already loaded plugins with the same license guid
            var existingPlugins = this.pluginsInfo.Where(p => (p.CertStatus == PluginInfo.PluginCertStatus.Certified || (p.CertStatus == PluginInfo.PluginCertStatus.Tempered))
                                                              && (p.PluginLicense.Guid == license.Guid)).ToList();

            // Overrided and Duplicated entries are not counted here, so this method leaves at most
            // one Certified or Tempered entry per Guid.
            if (existingPlugins.Any())
            {
                // If we can override the existing plugins we avoid duplication loading and we tag the existing plugins as Overrinding
                if (canOverride)
                {
                    foreach (var existingPlugin in existingPlugins)
                    {
                        existingPlugin.CertStatus = PluginInfo.PluginCertStatus.Overrided;
                        Tracing.LogVerbose(string.Format("Plugin loaded and marked as Overriden. License Guid:{0} SourceToSet:{1}",
                                            existingPlugin.PluginLicense.Guid, existingPlugin.LicenseSource));
                    }

                    // Else if cannot override, we mark the plugin as Duplicated
                }
                else
                {
                    var duplicatedPlugin = new PluginInfo(license, PluginInfo.PluginCertStatus.Duplicated)
                                                                    {
                                                                        LicenseSource = sourceToSet
                                                                    };

                    this.pluginsInfo.Add(duplicatedPlugin);

                    Tracing.LogVerbose(string.Format("Plugin loaded and marked as Duplicated. License Guid:{0} SourceToSet:{1}", duplicatedPlugin.PluginLicense.Guid, duplicatedPlugin.LicenseSource));

                    return;
                }
            }

            // Check the plugin license model byte array signature versus the decrypted license signature
            var isLicenseOk = DigitalSignatureChecker.CompareSignatures(license, license.Signature);
            if (!isLicenseOk)
            {
                Tracing.LogWarning(string.Format("LICENSE NOT OK - Plugin with license Guid:{0} tempered license file or "
                                                 + "invalid license data. CONFIGURATION NEEDED", license.Guid));

                // Tag this plugin as Tempered
                var pluginTempered = new PluginInfo(license, PluginInfo.PluginCertStatus.Tempered)
                                                                {
                                                                    LicenseSource = sourceToSet
                                                                };

                this.pluginsInfo.Add(pluginTempered);

                Tracing.LogVerbose(string.Format("Plugin loaded and marked as Tempered. License Guid:{0} SourceToSet:{1}", pluginTempered.PluginLicense.Guid, pluginTempered.LicenseSource));

                return;
            }

            // Finally the plugin info is added
            var pluginInfo = new PluginInfo(license, PluginInfo.PluginCertStatus.Certified)
                                                        {
                                                            LicenseSource = sourceToSet
                                                        };

            this.pluginsInfo.Add(pluginInfo);

            Tracing.LogVerbose(string.Format("Plugin loaded. License Guid:{0} SourceToSet:{1}",
                                            pluginInfo.PluginLicense.Guid, pluginInfo.LicenseSource));
        }

        /// <summary>
        /// Returns the live list itself, covering every status; callers see later additions and
        /// must not rely on any particular status.
        /// </summary>
        public IEnumerable<PluginInfo> GetAllPlugins()
        {
            return this.pluginsInfo;
        }

        /// <summary>
        /// Because IsPermanentLicense already requires IsLicensed, this yields Certified, licensed
        /// entries whose mode is not Permanent. The query is lazy and runs against the list at
        /// enumeration time.
        /// </summary>
        public IEnumerable<PluginInfo> GetLicensedPluginsWithNoPermanentLicense()
        {
            return this.pluginsInfo.Where(
                p =>
                p.CertStatus == PluginInfo.PluginCertStatus.Certified && p.IsLicensed
                && !p.IsPermanentLicense);
        }

        /// <summary>
        /// Unlike the previous method this includes Certified entries that are not licensed at all,
        /// since IsPermanentLicense is false for them.
        /// </summary>
        public IEnumerable<PluginInfo> GetPluginsWithNoPermanentLicense()
        {
            return this.pluginsInfo.Where(
                p =>
                p.CertStatus == PluginInfo.PluginCertStatus.Certified
                && !p.IsPermanentLicense);
        }


        public IEnumerable<PluginInfo> GetLicensedPlugins()
        {
            return this.pluginsInfo.Where(
                p =>
                p.CertStatus == PluginInfo.PluginCertStatus.Certified
                && p.IsLicensed);
        }

        public IEnumerable<PluginInfo> GetTemperedPlugins()
        {
            return this.pluginsInfo.Where(p => p.CertStatus == PluginInfo.PluginCertStatus.Tempered);
        }

        public IEnumerable<PluginInfo> GetDuplicatedPlugins()
        {
            return this.pluginsInfo.Where(p => p.CertStatus == PluginInfo.PluginCertStatus.Duplicated);
        }

        public IEnumerable<PluginInfo> GetOverridedPlugins()
        {
            return this.pluginsInfo.Where(p => p.CertStatus == PluginInfo.PluginCertStatus.Overrided);
        }

        /// <summary>
        /// Overrided and Duplicated entries are never returned; a Tempered entry can be, so callers
        /// should check CertStatus or IsLicensed. Returns null when no entry matches.
        /// </summary>
        public PluginInfo GetPluginInfo(Guid pluginGuid)
        {
            return this.pluginsInfo.FirstOrDefault(
                p =>
                (p.CertStatus == PluginInfo.PluginCertStatus.Certified || p.CertStatus == PluginInfo.PluginCertStatus.Tempered)
                && p.PluginLicense.Guid == pluginGuid);
        }

        /// <summary>
        /// Version.TryParse sets the result to null on failure, so "1.2.3" gives version 1.2.3
        /// while "abc" or null gives null, with no exception.
        /// </summary>
        public Version GetOldPluginAssemblyVersion(string unparsedVersion)
        {
            Version version;
            Version.TryParse(unparsedVersion, out version);
            return version;
        }

        /// <summary>
        /// Is the smartpoint global productive path?
        /// </summary>
        /// <returns>True or False</returns>
        /// <remarks>The returned value depends if there is a really installed smartpoint global environment only.</remarks>
        public bool IsSmartpointGlobalInstalled()
        {
            Tracing.LogVerbose(string.Format("IsSmartpointGlobalInstalled HAS BEEN INVOCATED"));

            bool rtValue = false;
            RegistryKey keySPGlobal = GetRegistryKeyFromSmartpointGlobal();
            if (null != keySPGlobal)
            {
                string strSPGlobalPath = keySPGlobal.GetValue("SPGlobalPath") as string;
                if (!string.IsNullOrEmpty(strSPGlobalPath))
                {
                    string strSPG_InstallationData = Path.Combine(strSPGlobalPath);
                    const string strInstallationDataFile = "Fenvato.Smartpoint.InstallationData.dll";
                    if (File.Exists(Path.Combine(strSPG_InstallationData, strInstallationDataFile)))
                    {
                        rtValue = true;
                    }
                }
            }

            Tracing.LogVerbose(string.Format("IsSmartpointGlobalInstalled Result:{0}", rtValue));

            return rtValue;
        }

        /// <summary>
        /// Returns null both when the key is absent and when opening it throws; in the latter case
        /// the exception is logged at verbose level.
        /// </summary>
        private RegistryKey GetRegistryKeyFromSmartpointGlobal()
        {
            RegistryKey tmpRK_SP_Global = null;
            try
            {
                tmpRK_SP_Global = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fenvato\Smartpoint\Global", false);
            }
            catch (System.Exception ex)
            {
                Tracing.LogVerbose(string.Format("Error trying to read registry key from HLKM for Smartpoint Global. Ex:{0}", ex));
            }
            return tmpRK_SP_Global;
        }

        /// <summary>
        /// Gets the Smartpoint Global path.
        /// The information is extracted from registry
        /// </summary>
        /// <returns>The Smartpoint Global path as string</returns>
        public string GetSmartpointGlobalPath()
        {
            string tmpStr_SPGlobalPath = string.Empty;
            RegistryKey keySPGlobal = GetRegistryKeyFromSmartpointGlobal();
            if (null != keySPGlobal)
            {
                tmpStr_SPGlobalPath = (string)keySPGlobal.GetValue("SPGlobalPath");
            }
            return tmpStr_SPGlobalPath;
        }


        /// <summary>
        /// Finds all plugins.
        /// </summary>
        /// <param name="locations">Locations where search plugins</param>
        /// <returns>Names of the files that include plugins</returns>
        public IEnumerable<string> FindAllPlugins(IEnumerable<string> locations)
        {
            IEnumerable<string> pluginsPath = Enumerable.Empty<string>();

            foreach (var location in locations)
            {
                var files = GetFiles(location, new[] { "*.dll", "*.scp" }, SearchOption.TopDirectoryOnly);
                var filteredFiles = FilterFiles(files, pluginsPath);
                pluginsPath = pluginsPath.Concat(filteredFiles);
            }

            // The parallel search gives no fixed order within a location, so the result is
            // materialized and sorted by file name alone.
            pluginsPath = pluginsPath.ToList().OrderBy(Path.GetFileName);

            return pluginsPath;
        }

        /// <summary>
        /// Filters the files.
        /// </summary>
        /// <param name="filesToAdd"></param>
        /// <param name="addedFiles"></param>
        private IEnumerable<string> FilterFiles(IEnumerable<string> filesToAdd, IEnumerable<string> addedFiles)
        {
            IList<string> notAddedFiles = new List<string>();

            foreach (var file in filesToAdd)
            {
                if (addedFiles.Any(f => Path.GetFileName(f) == Path.GetFileName(file)))
                {
                    continue;
                }

                notAddedFiles.Add(file);
            }
            return notAddedFiles;
        }

        /// <summary>
        /// Runs each pattern's enumeration through PLINQ and merges the results, so their order is
        /// not defined.
        /// </summary>
        private static IEnumerable<string> GetFiles(string path, string[] searchPatterns, System.IO.SearchOption searchOption)
        {
            return searchPatterns.AsParallel().SelectMany(searchPattern => System.IO.Directory.EnumerateFiles(path, searchPattern, searchOption));
        }
    }
}
