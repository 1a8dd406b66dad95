/*
 * Holds one shared instance that records which data source is active and refreshes a local copy of
 * enterprise data from a remote sync service. RefreshInitializeCachedData sets the switch to
 * EnterpriseCache, builds a folder under the local application data directory and hands off to
 * RefreshData. RefreshData removes the old context.json, makes sure the folder exists and calls
 * GetCachedData, which downloads context.zip and unpacks it there. The service proxy and the
 * endpoint lookup both read the configuration file beside the assembly, whose path is worked out
 * once and kept in a static field.
 */
namespace Fenvato.Smartpoint.Plugins.EnterpriseStartUp.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Plugins.EnterpriseStartUp.Models;
    using Fenvato.Smartpoint.Plugins.EnterpriseStartUp.Properties;


    /// <summary>
    /// DataAccessHelper class
    /// </summary>
    public class DataAccessHelper
    {

        /// <summary>
        /// Created when the type is first initialized, so Instance normally returns this object;
        /// the lock path in the getter only builds a new one if the field is null.
        /// </summary>
        private static DataAccessHelper instance = new DataAccessHelper();
        private static object padlock = new object();
        /// <summary>
        /// Static, so every caller shares the path that the first GetConfigFilePath call computes.
        /// </summary>
        private static string configurationFilePath;
        private bool isDalSwitchLoaded;
        /// <summary>
        /// Until UpdateDalSwitch is called this holds the enum default, DirectDatabase (0).
        /// </summary>
        private DALSwitch currentSwitch;

        public static DataAccessHelper Instance
        {
            get
            {
                // Double-checked locking
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new DataAccessHelper();
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Getter to access the current DALSwitch stored on memory.
        /// </summary>
        public DALSwitch CurrentSwitch
        {
            get { return this.currentSwitch; }
        }

        /// <summary>
        /// Stores functionality enabled or not in config file and general storage.
        /// </summary>
        /// <param name="functionalityEnabled"></param>
        public void StoreInGeneralStorageUsingCachedDataModifier(bool functionalityEnabled)
        {
            Settings.Default.UseCachedData = functionalityEnabled;
            // Saving keeps the flag across runs; if Save throws, the value is never written to
            // general storage.
            Settings.Default.Save();
            // Published under the key "UseCachedData", the same name as the settings property.
            CoreHelper.Instance.StoreValueInGeneralStorage("UseCachedData", functionalityEnabled);
        }

        /// <summary>
        /// Updates the current DALSwitch.
        /// </summary>
        /// <param name="newSwitch"></param>
        public void UpdateDalSwitch(DALSwitch newSwitch)
        {
            if (!this.isDalSwitchLoaded)
            {
                this.isDalSwitchLoaded = true;
            }

            this.currentSwitch = newSwitch;
        }

        public void RefreshInitializeCachedData(string pcc, string tenantToken)
        {
            Instance.UpdateDalSwitch(DALSwitch.EnterpriseCache);

            // With LocalApplicationData at C:\Data the folder is C:\Data\Fenvato\PnrBuilder\, with
            // a trailing backslash.
            string sourceFilePath = string.Format("{0}\\Fenvato\\PnrBuilder\\", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));

            string cachedFileName = Path.Combine(sourceFilePath, "EnterpriseData", "context.json");

            // pcc travels on as the applicationName argument of the service's GetData.
            RefreshData(cachedFileName, sourceFilePath, pcc, tenantToken);
        }

        private void RefreshData(string cachedFileName, string directoryPath, string pcc, string tenantToken)
        {
            if (File.Exists(cachedFileName))
            {
                // Removed before the download starts, so if the download or extraction throws, no
                // context.json is left at this path.
                File.Delete(cachedFileName);
            }

            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            this.GetCachedData(directoryPath, pcc, tenantToken);
        }

        private void GetCachedData(string destinationPath, string pcc, string tenantToken)
        {
            try
            {
                // The whole response is copied into context.zip, and File.Create replaces any
                // earlier zip of that name.
                Stream stream = GetSyncServiceProxyClient().GetData(pcc, tenantToken);
                using (FileStream fileStream = File.Create(Path.Combine(destinationPath, "context.zip")))
                {
                    stream.CopyTo(fileStream);
                }

                string zipPath = Path.Combine(destinationPath, "context.zip");
                // The file stream above is already closed here, so the zip can be opened for
                // reading.
                ExtractArchive(zipPath, destinationPath);
            }
            catch (Exception)
            {
                throw;
            }

        }

        private static void ExtractArchive(string zipPath, string destinationPath)
        {
            string basePath = Path.GetFullPath(destinationPath);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                // The trailing separator stops the prefix check below from matching a sibling
                // folder: base C:\Data\PnrBuilder\ does not match C:\Data\PnrBuilder2\a.txt.
                basePath += Path.DirectorySeparatorChar;
            }

            using (ICSharpCode.SharpZipLib.Zip.ZipFile zipFile = new ICSharpCode.SharpZipLib.Zip.ZipFile(zipPath))
            {
                foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry entry in zipFile)
                {
                    string targetPath = Path.GetFullPath(Path.Combine(basePath, entry.Name));
                    // An entry such as ../a.txt resolves outside the base and stops extraction
                    // with an IOException; files written before it stay on disk.
                    if (!targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new IOException("Archive entry is outside the target directory: " + entry.Name);
                    }

                    if (entry.IsDirectory)
                    {
                        Directory.CreateDirectory(targetPath);
                        continue;
                    }

                    // Entries that are neither directories nor files are skipped.
                    if (!entry.IsFile)
                    {
                        continue;
                    }

                    // Creates the parent folder because an archive may list a file without a
                    // separate directory entry for it.
                    Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                    using (Stream input = zipFile.GetInputStream(entry))
                    using (FileStream output = File.Create(targetPath))
                    {
                        input.CopyTo(output);
                    }
                }
            }
        }

        /// <summary>
        /// The addresses of the environment's services by their endpoint names, from the
        /// application settings of the configuration file beside the assembly.
        /// </summary>
        public Dictionary<string, string> GetEnvironmentEndpoints()
        {
            var configFile = new System.Configuration.ExeConfigurationFileMap() { ExeConfigFilename = this.GetConfigFilePath() };
            var endpoints = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configFile, System.Configuration.ConfigurationUserLevel.None).AppSettings.Settings;
            // Keys come from the appSettings section; if it has none, the dictionary is empty.
            return endpoints.AllKeys.ToDictionary(key => key, key => endpoints[key].Value);
        }

        private CacheService.ISyncService GetSyncServiceProxyClient()
        {
            CacheService.ISyncService client = null;
            System.Configuration.Configuration config;
            try
            {
                string configFilePath = this.GetConfigFilePath();

                System.Configuration.ExeConfigurationFileMap configFile = new System.Configuration.ExeConfigurationFileMap() { ExeConfigFilename = configFilePath };
                config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configFile, System.Configuration.ConfigurationUserLevel.None);

                // Uses the client endpoint named "SyncService" in the mapped configuration, with a
                // new factory on each call.
                System.ServiceModel.Configuration.ConfigurationChannelFactory<CacheService.ISyncService> factory = new System.ServiceModel.Configuration.ConfigurationChannelFactory<CacheService.ISyncService>("SyncService", config, null);
                client = factory.CreateChannel();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return client;
        }

        private string GetConfigFilePath()
        {
            if (string.IsNullOrEmpty(configurationFilePath))
            {
                // Resolved from the executing assembly's location, not the working directory.
                configurationFilePath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), @"Fenvato.EnterpriseStartUp.config");
            }

            return configurationFilePath;
        }
    }
}
