/*
 * Finds the pending Smartpoint core updates and installs them one at a time. The constructor scans
 * the package cache once through LoadUpdates, which fills the pending list and sets Proceed and
 * HasPendingSmartpointUpdates. Callers then pass each SmartpointUpdateInfo to
 * InstallSmartpointUpdate. Installation checks the package folder, an integrity hash and the zip
 * content, then hands the package to PackageHandlingHelper. It then prunes the update catalogue
 * and records the new version in the InstalledData singleton. The CorePackageCache built in the
 * constructor serves both phases, and the cache and install paths also feed the environment passed
 * to the installer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Marketplace.ClientLibrary;
using Fenvato.Marketplace.Manifest;
using InstalledData = Fenvato.Smartpoint.InstallationData.InstalledData;
using Fenvato.Smartpoint.Marketplace.Core;
using Fenvato.Smartpoint.Marketplace.Core.Helpers.Manifests;
using Fenvato.Smartpoint.Marketplace.Core.PackageCache;
using Fenvato.Marketplace.Updater.Helpers;
using Fenvato.Smartpoint.Marketplace.Core.Helpers.Packages;
using System.IO;
using Ionic.Zip;
using Fenvato.Marketplace.Updater.Enums;
using System.Diagnostics;
using Fenvato.Smartpoint.Marketplace.Core.SmartpointUpdateCatalogue;

namespace Fenvato.Marketplace.Updater.Helpers
{
    /// <summary>
    /// Sets the inherited installPath and cachePath in its constructor; GetAdditionalEnvironment
    /// reads them later.
    /// </summary>
    public class CoreUpdaterHelper : UpdaterHelperBase
    {
        /// <summary>
        /// Filled only during construction, in the order GetSmartpointUpdateVersions returns
        /// versions; OrderIndex is copied into each entry, but the list itself is not sorted here.
        /// </summary>
        private readonly List<SmartpointUpdateInfo> pendingSmartpointUpdates;
        /// <summary>
        /// Created once in the constructor and reused by InstallSmartpointUpdate to remove
        /// installed updates from the catalogue.
        /// </summary>
        private CorePackageCache cache;

        /// <summary>
        /// False when LoadUpdates stopped at a version missing one of its manifests; true when
        /// everything loaded, or when no installation or cache entry was found at all.
        /// </summary>
        public bool Proceed { get; set; }
        public IEnumerable<SmartpointUpdateInfo> PendingSmartpointUpdates { get { return pendingSmartpointUpdates; } }
        /// <summary>
        /// Computed once after LoadUpdates. It can be true even when Proceed is false, because
        /// updates added before a failing version stay in the list.
        /// </summary>
        public bool HasPendingSmartpointUpdates { get; private set; }
        public bool SilentMode { get; set; }

        public CoreUpdaterHelper(string cacheFolder, string userFolder)
        {
            pendingSmartpointUpdates = new List<SmartpointUpdateInfo>();
            UpdaterLogger.Log("***Fenvato.Marketplace.Updater Process Started!***");
            UpdaterLogger.Log($"***Received parameters cachePath={cacheFolder}  installPath={userFolder}***");
            installPath = userFolder;
            cachePath = cacheFolder;
            // The cache must exist before LoadUpdates runs, since that method reads both its
            // catalogue and its application entries.
            cache = new CorePackageCache(cachePath, installPath);
            Proceed = LoadUpdates(cachePath, cache);
            HasPendingSmartpointUpdates = pendingSmartpointUpdates.Count > 0;
        }

        /// <summary>
        /// Builds the variables handed to the installer. A path that is null or empty is left out,
        /// so two empty paths give an empty dictionary.
        /// </summary>
        private IDictionary<string, string> GetAdditionalEnvironment()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(cachePath))
                result.Add("SmartpointCoreCacheLocation", cachePath);
            if (!string.IsNullOrEmpty(installPath))
                result.Add("SmartpointCoreInstallLocation", installPath);

            return result;
        }

        /// <summary>
        /// Loads all updates that shall be performed.
        /// </summary>
        /// <param name="cache">The cache.</param>
        /// <returns>The status of the load operation.</returns>
        private bool LoadUpdates(string folder, CorePackageCache cache)
        {
            bool result = true; //set as a success by default
            UpdaterLogger.Log($"Loading Smartpoint update packages in {folder} ");

            // The catalogue decides which installed version files count as updates. A ProductId of
            // Guid.Empty skips the whole scan below, leaving result true with no pending updates.
            SmartpointUpdateCatalogueHandler catalogue = cache.GetSmartpointUpdateCatalogue();

            //1 - Check base installations
            if (InstalledData.Instance.ProductId != Guid.Empty)
            {
                ApplicationCache installedSmartpoint = cache[InstalledData.Instance.ProductId];
                // A missing cache entry for the installed product also leaves result true and the
                // list empty.
                if (installedSmartpoint != null)
                {
                    var smartpointUpdateVersions = installedSmartpoint.GetSmartpointUpdateVersions().ToList();
                    foreach (var versionFile in smartpointUpdateVersions)
                    {
                        // Only versions whose catalogue state is Update are collected; versions in
                        // any other state are skipped without a log entry.
                        if (catalogue.GetUpdateState(versionFile.Version) == SmartpointUpdateState.Update)
                        {
                            // Version.Parse throws FormatException on a malformed catalogue
                            // version, and that exception propagates out of the constructor.
                            var updateInCatalogue = cache.SmartpointUpdateCatalogue.GetUpdate(versionFile.Version);
                            var updateInfo = new SmartpointUpdateInfo
                            {
                                OrderIndex = updateInCatalogue.OrderIndex,
                                Guid = updateInCatalogue.UpdateGuid,
                                PackageFolder = updateInCatalogue.PackageFolder,
                                ToVersion = Version.Parse(updateInCatalogue.Version),
                                UpdaterVersion = updateInCatalogue.UpdaterVersion
                            };
                            // SPManifest.xml supplies the hash that CheckIntegrityHash compares
                            // later; it is stored as Base64 so the two can be compared as strings.
                            var manifest = versionFile.ReadSmartpointManifest();
                            if (manifest != null)
                            {
                                updateInfo.IntegrityHash = Convert.ToBase64String(manifest.Hash);
                            }
                            else
                            {
                                result = false;
                                UpdaterLogger.Log(string.Format("Smartpoint update v.{0} missed the corresponding install manifest (SPManifest.xml).", versionFile.Version.ToString()));
                                // Break stops the scan at the first incomplete version. Later
                                // versions are not examined, and earlier ones stay in the pending
                                // list.
                                break;
                            }
                            var manifest2 = versionFile.ReadManifest();
                            if (manifest2 != null)
                            {
                                updateInfo.ManifestName = manifest2.Name;
                                updateInfo.ManifestVersion = manifest2.Version.ToString();
                                // A manifest that uses an MSI marks a full update; after a
                                // successful install this clears the whole catalogue instead of
                                // one entry.
                                updateInfo.IsFullUpdate = manifest2.UseMsi;
                                // Added only after both manifests were read, so every pending
                                // entry carries a hash and a manifest name.
                                pendingSmartpointUpdates.Add(updateInfo);
                            }
                            else
                            {
                                result = false;
                                UpdaterLogger.Log($"Smartpoint update v.{versionFile.Version.ToString()} missed the corresponding package manifest (manifest.xml).");
                                break;
                            }
                            UpdaterLogger.Log($"Smartpoint update v.{versionFile.Version.ToString()} found and included in the list of updates to install.");
                        }
                    }
                    if (result)
                        UpdaterLogger.Log($"All updates in the catalogue were found in {folder}.");
                }
                UpdaterLogger.Log($"Finished scanning folder {folder}.");
            }
            else
            {
                UpdaterLogger.Log($"No Smartpoint installation was found in the registry");
            }
            return result;
        }

        /// <summary>
        /// Installs a Smartpoint update.
        /// </summary>
        /// <param name="update">The update.</param>
        internal InstalledOperationData InstallSmartpointUpdate(SmartpointUpdateInfo update)
        {
            string dataDir = update.PackageFolder;
            InstalledOperationData result = new InstalledOperationData();
            // For example, ManifestName "Core" and ToVersion 2.1.0 give the name "Core 2.1.0".
            result.Name = update.ManifestName + " " + update.ToVersion;

            // Each failed precondition below returns early with Status Error and a logged reason,
            // and leaves the catalogue and InstalledData unchanged.
            if (!Directory.Exists(update.PackageFolder))
            {
                string reason = string.Format($"No Update found in v.{update.ToVersion} update. Skipped.");
                result.Reason = reason;
                UpdaterLogger.Log(reason);
                result.Status = InstalledOperationStatus.Error;
                return result;
            }
            else if (!CheckIntegrityHash(update))
            {
                string reason = string.Format($"Integrity not matched in v.{update.ToVersion} update. Skipped.");
                result.Reason = reason;
                UpdaterLogger.Log(reason);
                result.Status = InstalledOperationStatus.Error;
                return result;
            }

            UpdaterLogger.Log($"Updating Smartpoint to version: {update.ToVersion}");
            try
            {
                // SingleOrDefault returns null when there is no zip but throws when there are
                // several. That exception reaches the outer catch, which reports its type and
                // message.
                string packageFile = Directory.GetFiles(dataDir, "*.zip").SingleOrDefault();
                if (packageFile == null)
                {
                    string reason = string.Format($@"No ZIP file found in {dataDir}. Skipped.");
                    result.Reason = reason;
                    UpdaterLogger.Log(reason);
                    result.Status = InstalledOperationStatus.Error;
                    return result;
                }

                string installFile = string.Empty;

                // Only Invalid stops here. Manifest, Setup and Msi packages all go on to
                // InstallUpdate, which receives the zip path rather than the entry name placed in
                // installFile.
                ZipFileContentType zipContentType = CheckZipFileContent(packageFile, out installFile);
                if (zipContentType == ZipFileContentType.Invalid)
                {
                    UpdaterLogger.Log($"Update v.{update.ToVersion} was not possible to install (Zip content invalid)");
                    result.Status = InstalledOperationStatus.Error;
                    result.Reason = "Invalid package content";
                    return result;

                }
                try
                {

                    // The inner try separates failures from here on, which get a generic reason,
                    // from earlier failures handled by the outer catch.
                    PackageHandlingHelper.InstallUpdate(packageFile, GetAdditionalEnvironment(),
                                                             update.Guid, update.IsFullUpdate);

                    UpdaterLogger.Log($"Update v.{update.ToVersion} installed succesfully.");
                    result.Status = InstalledOperationStatus.Ok;
                    // Pruning happens only after InstallUpdate returned without throwing. A full
                    // update removes every catalogue entry; a partial one removes only its own
                    // Guid.
                    if (update.IsFullUpdate)
                        cache.SmartpointUpdateCatalogue.RemoveAllUpdatesFromCatalogue();
                    else
                        cache.SmartpointUpdateCatalogue.RemoveUpdateFromCatalogue(update.Guid);

                    // Read before CurrentVersion is overwritten, so PreviousVersion records the
                    // version that was installed before this update.
                    Version PreviousVersion = Fenvato.Smartpoint.InstallationData.InstalledData.Instance.CurrentVersion;

                    Fenvato.Smartpoint.InstallationData.InstalledData.Instance.ResetFilePath();
                    Fenvato.Smartpoint.InstallationData.InstalledData.Instance.CurrentVersion = update.ToVersion;
                    Fenvato.Smartpoint.InstallationData.InstalledData.Instance.PreviousVersion = PreviousVersion;
                    Fenvato.Smartpoint.InstallationData.InstalledData.Instance.InstallDate = DateTime.Now;
                    Fenvato.Smartpoint.InstallationData.InstalledData.Instance.NewVersionHasBeenUpdated = true;

                    UpdaterLogger.Log($"Performed update v.{update.ToVersion} removed from catalogue.");
                   
                    UpdaterLogger.Log($"Smartpoint update {update.ToVersion} process finished succesfully!");
                }
                catch (Exception exSmartpoint)
                {
                    // Status may already be Ok if the failure came after InstallUpdate, for
                    // instance during catalogue pruning; it is overwritten with Error here.
                    UpdaterLogger.Log("Update " + update.ToVersion + " NOT installed (error on setup/msi). " + exSmartpoint.Message);
                    result.Reason = string.Format("Error while updating (or aborted by user)");
                    result.Status = InstalledOperationStatus.Error;
                }

            }
            catch (Exception ex)
            {
                UpdaterLogger.LogException(ex, ""); // default exception log message is sufficient
                result.Status = InstalledOperationStatus.Error;
                result.Reason = string.Format($"Exception {ex.GetType().Name} - {ex.Message}");
            }
            return result;
        }

        /// <summary>
        /// Hashes binaries.zip in the package folder and compares it with the SPManifest hash
        /// captured by LoadUpdates. A null hash, or an update with no IntegrityHash, yields false.
        /// </summary>
        private bool CheckIntegrityHash(SmartpointUpdateInfo update)
        {
            bool result = false;
            // The integrity hash is stored base64-encoded, but the ComputeHashOfBinaryFile
            // returns a byte array. To compare them, re-encode the byte array to a Base64 string.
            var hash = SmartpointUpdatePackageHasher.ComputeHashOfBinaryFile(Path.Combine(update.PackageFolder, "binaries.zip"));
            if (hash != null)
            {
                result = update.IntegrityHash == Convert.ToBase64String(hash);
            }

            return result;
        }
    }
}
