/*
 * Scans the plugin package cache for the newest downloaded version of each application and sorts
 * it into pending installs, updates or uninstalls according to the installation catalogue. It then
 * carries out those operations and reports progress through the shared MainWindowViewModel
 * instance. The constructor does all of the scanning, so the pending lists and the HasPending
 * flags reflect the cache only as it was at construction. Installs and uninstalls look for the
 * package zip and run either the package handler or a bundled setup or MSI. Installs also verify
 * and write the per-user license and record the result in the installation catalogue. Most
 * failures come back as InstalledOperationData with an Error status, but some paths throw to the
 * caller or ask the application to shut down with exit code -1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using MPManifest = Fenvato.Marketplace.Manifest.PackageManifest;
using Fenvato.Marketplace.Common;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.Smartpoint.Marketplace.Core;
using Fenvato.Smartpoint.Marketplace.Core.Helpers;
using Fenvato.Smartpoint.Marketplace.Core.InstallationCatalogue;
using Fenvato.Smartpoint.Marketplace.Core.Helpers.Manifests;
using Fenvato.Smartpoint.Marketplace.Core.Helpers.Packages;
using Fenvato.Smartpoint.Marketplace.Core.PackageCache;
using Fenvato.Marketplace.Updater.Enums;
using Fenvato.Marketplace.Updater.Properties;
using Fenvato.Marketplace.Updater.ViewModels;

namespace Fenvato.Marketplace.Updater.Helpers
{
    /// <summary>
    ///     Plugins installer helper
    /// </summary>
    public class PluginsUpdaterHelper : UpdaterHelperBase
    {
        /// <summary>
        ///     Max number of maxDaysPostpone days in expanded view to enable the checkbox of a pending installation
        /// </summary>
        private const int Maxdayspostpone = 30;

        /// <summary>
        ///     Pending updates
        /// </summary>
        private readonly List<UpdateInfo> pendingUpdates;

        /// <summary>
        ///     Pending uninstallations
        /// </summary>
        private readonly List<UpdateInfo> pendingUninstalls;

        /// <summary>
        ///     Pending installations
        /// </summary>
        private readonly List<UpdateInfo> pendingInstalls;

        /// <summary>
        ///     The plugins package cache
        /// </summary>
        private PluginsPackageCache cache;

        /// <summary>
        ///     Identifiers of all application that contain priority installations
        /// </summary>
        private List<Guid> priorityAppGuids;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cacheFolder">The cache folder.</param>
        /// <param name="installFolder">The installation Folder</param>
        /// <param name="isAdmin">If the application is user or admin</param>
        public PluginsUpdaterHelper(string cacheFolder, string installFolder, bool isAdmin)
        {
            cache = new PluginsPackageCache(cacheFolder);
            priorityAppGuids = new List<Guid>();
            pendingUpdates = new List<UpdateInfo>();
            pendingInstalls = new List<UpdateInfo>();
            pendingUninstalls = new List<UpdateInfo>();

            UpdaterLogger.Log("Fenvato.Marketplace.Updater Process Started!");
            UpdaterLogger.Log(string.Format("Received parameters globalPath={0}  localPath={1}", cacheFolder,
                installFolder));

            // Get the apps that contain priority installations

            GetPriorityApplications();
            // installPath and cachePath are inherited fields that GetAdditionalEnvironment later
            // normalizes with a trailing backslash and passes to the package handler.
            installPath = installFolder;
            cachePath = cacheFolder;

            // Load system data
            string packageGlobalCacheFolder = InstalledData.Instance.PluginsCacheDir;
            // Loading and every later catalogue operation go through this cache, rooted at the
            // installed-data plugins folder, so the pending lists come from that folder rather
            // than from cacheFolder.
            cache = new PluginsPackageCache(packageGlobalCacheFolder);
            // LoadUpdates must run before the flags below are set, and the flags are computed only
            // here; they are not refreshed after installs or uninstalls run.
            LoadUpdates(packageGlobalCacheFolder, isAdmin, cache);
            HasPendingUpdates = PendingUpdates.Any();
            HasPendingInstallations = PendingInstallations.Any();
            HasPendingUninstallations = PendingUninstallations.Any();
        }

        /// <summary>
        /// Gets pending to updates
        /// </summary>
        public IEnumerable<UpdateInfo> PendingUpdates
        {
            get { return pendingUpdates; }
        }

        /// <summary>
        /// Gets pending installations
        /// </summary>
        public IEnumerable<UpdateInfo> PendingInstallations
        {
            get { return pendingInstalls; }
        }

        /// <summary>
        /// Gets pending to uninstall updates
        /// </summary>
        public IEnumerable<UpdateInfo> PendingUninstallations
        {
            get { return pendingUninstalls; }
        }

        /// <summary>
        /// Gets if there are pending update
        /// </summary>
        public bool HasPendingUpdates { get; private set; }

        /// <summary>
        /// Gets if there are pending to uninstall updates
        /// </summary>
        public bool HasPendingUninstallations { get; private set; }

        /// <summary>
        /// Gets if there are pending installations
        /// </summary>
        public bool HasPendingInstallations { get; private set; }

        /// <summary>
        /// Gets the list of pending priority updates
        /// </summary>
        public IEnumerable<UpdateInfo> PriorityUpdates
        {
            // Only pending installs are searched, although pending updates also carry IsPriority;
            // the filter is re-evaluated on each enumeration.
            get { return pendingInstalls.Where(u => u.IsPriority); }
        }

        /// <summary>
        /// Gets or sets if this process have been run using silent mode.
        /// </summary>
        public bool SilentMode { get; set; }

        /// <summary>
        /// Gets or sets the list of install that the user has selected to install
        /// </summary>
        public IEnumerable<UpdateInfo> SelectedInstallations { get; set; }

        /// <summary>
        ///     Installs all pending updates.
        /// </summary>
        /// <returns>A value indicating if all the items were installed properly.</returns>
        internal bool InstallAllPendingInstalls()
        {
            // SelectedInstallations must be set before this call, because LINQ's Any throws
            // ArgumentNullException on null. An empty selection counts as success and leaves the
            // view model and the cache untouched.
            if (!SelectedInstallations.Any())
            {
                return true;
            }

            // Stays true only while every operation returns Ok. A single Error makes the method
            // return false, but the remaining items are still attempted.
            bool installedAsAdmin = true;

            var installed = new List<InstalledOperationData>();

            // The total covers both passes below, so InstallIndex advances once per selected item
            // across the priority and the non-priority loop.
            MainWindowViewModel.Instance.InstallCount = SelectedInstallations.Count();

            // Priority items always run first, so a selection given in the order B, A (priority),
            // C is processed as A, B, C.
            foreach (var install in SelectedInstallations.Where(u => u.IsPriority))
            {
                MainWindowViewModel.Instance.InstallIndex++;
                // A failed license check makes InstallUpdate throw instead of returning, which
                // leaves this loop and the method without recording the item or setting a final
                // state.
                InstalledOperationData installedOperationData = InstallUpdate(install);
                installedAsAdmin = installedAsAdmin && installedOperationData.Status == InstalledOperationStatus.Ok;
                // In silent mode the result is still collected for the final state, but it is not
                // added to the view model's list.
                if (!SilentMode)
                {
                    MainWindowViewModel.Instance.AddInstallPerformed(installedOperationData);
                }

                installed.Add(installedOperationData);
            }

            foreach (var install in SelectedInstallations.Where(u => !u.IsPriority))
            {
                MainWindowViewModel.Instance.InstallIndex++;
                InstalledOperationData installedOperationData = InstallUpdate(install);
                installedAsAdmin = installedAsAdmin && installedOperationData.Status == InstalledOperationStatus.Ok;
                if (!SilentMode)
                {
                    MainWindowViewModel.Instance.AddInstallPerformed(installedOperationData);
                }

                installed.Add(installedOperationData);
            }

            // Replaces whatever state the last InstallUpdate left behind (it sets
            // FinishedWithoutErrors even for failed items) with a summary over all collected
            // results.
            MainWindowViewModel.Instance.InstallState =
                installed.Any(i => i.Status != InstalledOperationStatus.Ok)
                ? InstallStates.FinishedWithSomeErrors
                : InstallStates.FinishedWithoutErrors;
            // Runs after all installs, whether or not any of them failed.
            DeletePluginsCache();

            return installedAsAdmin;
        }

        /// <summary>
        /// Uninstalls all pending uninstalls.
        /// </summary>
        /// <returns>A value indicating if all the items were uninstalled properly.</returns>
        internal bool UnInstallAllPendingUpdates()
        {
            // Returns false when there is nothing to uninstall, whereas the install path returns
            // true for an empty selection.
            bool installed = false;
            var installedAll = new List<InstalledOperationData>();

            // The uninstall list is filled only by LoadUpdates during construction, so this flag
            // still matches it.
            if (HasPendingUninstallations)
            {
                installed = true;

                // Sets the count to the uninstall total, while InstallIndex keeps counting up from
                // wherever earlier runs left it.
                MainWindowViewModel.Instance.InstallCount = PendingUninstallations.Count();

                foreach (UpdateInfo update in PendingUninstallations)
                {
                    MainWindowViewModel.Instance.InstallIndex++;
                    InstalledOperationData installedOperationData = UninstallUpdate(update);
                    installed = installed && installedOperationData.Status == InstalledOperationStatus.Ok;
                    // Unlike the install loop, results are added to the view model even in silent
                    // mode.
                    MainWindowViewModel.Instance.AddInstallPerformed(installedOperationData);

                    installedAll.Add(installedOperationData);
                }

                MainWindowViewModel.Instance.InstallState =
                    installedAll.Any(i => i.Status != InstalledOperationStatus.Ok) ||
                    MainWindowViewModel.Instance.InstallState == InstallStates.FinishedWithSomeErrors
                    ? InstallStates.FinishedWithSomeErrors
                    : InstallStates.FinishedWithoutErrors;
                // The plugins cache is cleared after the whole uninstall pass, whatever the
                // individual results were.
                DeletePluginsCache();
            }

            return installed;
        }

        /// <summary>
        ///     Registers all pending updates in the installation catalogue.
        /// </summary>
        /// <returns>Always <value>false</value>.</returns>
        internal bool InstallAllPendingUpdates()
        {
            // Returns false in every case, so callers cannot use the result to tell whether
            // anything was registered.
            var installed = false;
            if (HasPendingUpdates)
            {
                // No package is unpacked or run here. Each pending update is only recorded in the
                // catalogue, dated now and always with user scope rather than the update's own
                // Scope.
                var catalogue = cache.InstallationCatalogue;
                foreach (UpdateInfo update in PendingUpdates)
                {
                    catalogue.AddInstallationToCatalogue(new CatalogueElement()
                    {
                        Date = DateTime.Now,
                        InstallationMode = PackageScope.User,
                        InstallationType = InstallationType.Install,
                        PackageFolder = update.PackageFolder,
                        ProductGuid = update.Guid,
                        User = Environment.UserName,
                        Version = update.ManifestVersion,
                    });
                }
            }

            return installed;
        }

        /// <summary>
        ///     Gets the manifest contents given a Guid
        /// </summary>
        /// <param name="guid">Guid of the plugin</param>
        /// <param name="version">Manifest version</param>
        /// <returns>Returns the contents of the manifest</returns>
        internal string GetManifestDataFromHistory(Guid guid, string version)
        {
            string contents = string.Empty;
            // Example: ProgramData\Fenvato\Smartpoint\Installations\<guid in D
            // format>\1.2.0\manifest.xml, the same folder InstallUpdate copies the manifest into
            // after a successful install.
            string folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Fenvato",
                "Smartpoint", "Installations", guid.ToString("D"), version, "manifest.xml");

            // A missing manifest gives an empty string rather than an error, for example for a
            // version that never finished an install through InstallUpdate.
            if (File.Exists(folderPath))
            {
                var reader = new StreamReader(folderPath);
                contents = reader.ReadToEnd();
                reader.Close();
                reader.Dispose();
            }

            return contents;
        }

        /// <summary>
        /// Creates a list of updates from the contents of a target folder.
        /// </summary>
        /// <param name="folder">Folder to look the update files from.</param>
        /// <param name="asAdmin">Indicates if the update should be run as administrator.</param>
        /// <param name="cache">The cache reference.</param>
        private void LoadUpdates(string folder, bool asAdmin, PluginsPackageCache cache)
        {
            UpdaterLogger.Log(string.Format("Loading packages in {0} ", folder));

            // A single catalogue handler is fetched up front and queried for every application in
            // the loop.
            InstallationCatalogueHandler catalogue = cache.GetInstallationCatalogue();
            foreach (Guid applicationGuid in cache.GetApplications())
            {
                UpdaterLogger.Log(string.Format("Application guid: {0}", applicationGuid.ToString()));

                // ApplicationCache contains all the information for a Package
                ApplicationCache appCache = cache[applicationGuid];
                // Applications that the cache lists but cannot resolve are logged and skipped, so
                // they produce no pending entry.
                if (appCache == null)
                {
                    UpdaterLogger.Log(string.Format("App {0} skipped. Not found in PluginsPackageCache",
                        applicationGuid));
                    continue;
                }

                // Only the highest cached version of each application is considered; older
                // versions in the same application folder are ignored.
                ApplicationVersionInfo versionInfo = appCache.GetMaxVersion();

                MPInstallManifest marketplaceInstallManifest = versionInfo.ReadMarketplaceManifest();

                // The state is looked up by the current user name, the application, the version
                // string and the scope from the marketplace install manifest.
                InstallationState instState = catalogue.GetInstallationState(Environment.UserName, applicationGuid,
                                    versionInfo.Version.ToString(), marketplaceInstallManifest.Scope);

                // The uninstallation check runs first, so an application marked for uninstall
                // never also lands in the install or update lists, whatever its installation
                // state.
                if (catalogue.IsUninstallation(Environment.UserName, applicationGuid, versionInfo.Version.ToString()))
                {
                    // Uninstall entries get no priority or selection flags. PackageFolder follows
                    // folder\guid\version, for example folder\<guid>\1.2.0.
                    var updateInfo = new UpdateInfo
                    {
                        Guid = applicationGuid,
                        PackageFolder = Path.Combine(folder, applicationGuid.ToString(), versionInfo.Version.ToString()),
                        RequiresAdmin = asAdmin,
                        Scope = marketplaceInstallManifest.Scope,
                    };

                    // The package manifest supplies the display name and the version string that
                    // UninstallUpdate later uses to find the uninstallation record.
                    MPManifest model = versionInfo.ReadManifest();
                    updateInfo.ManifestName = model.Name;
                    updateInfo.ManifestVersion = model.Version.ToString();
                    pendingUninstalls.Add(updateInfo);

                    UpdaterLogger.Log(string.Format("Application {0} added to the pending uninstall list",
                        applicationGuid.ToString()));
                    continue;
                }

                // Any other installation state leaves the application out of all three lists.
                if ((instState == InstallationState.None) ||
                    (instState == InstallationState.PendingUpdate))
                {
                    DateTime downloadDate = versionInfo.DownloadDateTime;

                    bool isPriority = priorityAppGuids.Any(p => p == applicationGuid);
                    // TimeSpan.Days truncates to whole days. A package downloaded 30 days and 23
                    // hours ago still counts as 30 and stays selectable, while one downloaded 31
                    // days ago does not.
                    bool isSelectable = DateTime.Now.Subtract(downloadDate).Days <= Maxdayspostpone;
                    // IsSelected is the inverse of IsSelectable. A package past the postpone
                    // window starts selected with IsSelectable false, while a recent one starts
                    // unselected.
                    var updateInfo = new UpdateInfo
                    {
                        Guid = applicationGuid,
                        PackageFolder = Path.Combine(folder, applicationGuid.ToString(), versionInfo.Version.ToString()),
                        IsPriority = isPriority,
                        RequiresAdmin = asAdmin,
                        IsSelectable = isSelectable,
                        IsSelected = !isSelectable,
                        Scope = marketplaceInstallManifest.Scope,
                    };

                    MPManifest model = versionInfo.ReadManifest();
                    updateInfo.ManifestName = model.Name;
                    updateInfo.ManifestVersion = model.Version.ToString();
                    // InstallationState.None goes to pending installs and PendingUpdate goes to
                    // pending updates, which InstallAllPendingUpdates only registers in the
                    // catalogue.
                    if (instState == InstallationState.None)
                    {
                        pendingInstalls.Add(updateInfo);
                    }
                    else
                    {
                        pendingUpdates.Add(updateInfo);
                    }

                    UpdaterLogger.Log(string.Format("Application {0} added to the pending list",
                        applicationGuid.ToString()));
                }
            }

            UpdaterLogger.Log(string.Format("Finished scanning folder {0}.", folder));
        }

        /// <summary>
        /// Installs an update located in a target folder.
        /// </summary>
        /// <param name="update">Folder with the update files.</param>
        /// <returns>the result of the install operation.</returns>
        private InstalledOperationData InstallUpdate(UpdateInfo update)
        {
            var path = update.PackageFolder;
            var op = new InstalledOperationData();
            op.Name = update.ManifestName + " " + update.ManifestVersion;
            // Stays empty until the zip is found. The catch deletes a file at this path only if
            // one exists, so a failure this early deletes nothing.
            var targetLicenseFilePath = string.Empty;

            MainWindowViewModel.Instance.InstallState = InstallStates.Preparing;
            // This check sits outside the try, so a missing or badly signed license throws
            // straight to the caller instead of producing an Error result.
            if (!CheckLicense(update, false))
            {
                op.Status = InstalledOperationStatus.Error;
                op.Reason = "The license file is invalid or corrupted";
                throw new Exception(op.Reason);
            }

            UpdaterLogger.Log(string.Format("Installing update {0}", path));

            try
            {
                MainWindowViewModel.Instance.InstallState = InstallStates.Preparing;

                #region Zip avaialbility check
                // SingleOrDefault returns null when there is no zip and throws
                // InvalidOperationException when there is more than one. Both cases end in the
                // catch with an Error result.
                string installPackagePath = Directory.GetFiles(path, "*.zip").SingleOrDefault();
                if (installPackagePath == null)
                {
                    string message = string.Format("No ZIP file found in {0}. Skipped.", path);
                    op.Reason = message;
                    UpdaterLogger.Log(message);
                    op.Status = InstalledOperationStatus.Error;
                    // Thrown inside the try, so it is caught below, where the exception text is
                    // appended to this Reason.
                    throw new FileNotFoundException(message, path);
                }
                #endregion

                // Obtained before the zip is inspected so that the catch can delete this file if a
                // later step fails. On success, the file is copied into the installations history
                // folder.
                targetLicenseFilePath = GetCopyOfManifestPath(installPackagePath);

                // installFile receives the name of the file to run and is used only for the setup
                // and MSI content types.
                ZipFileContentType contentType = CheckZipFileContent(installPackagePath, out var installFile);
                if (contentType == ZipFileContentType.Invalid)
                {
                    UpdaterLogger.Log(string.Format("Update {0} was not possible to install (Zip content invalid)", path));
                    op.Status = InstalledOperationStatus.Error;
                    op.Reason = "Invalid package content";
                    throw new FileFormatException();
                }
                // Stays 0 for manifest packages, whose success depends only on
                // PackageHandlingHelper not throwing. For setup and MSI packages it holds the
                // process exit code.
                var installResult = 0;
                switch (contentType)
                {
                    case ZipFileContentType.Manifest:
                        MainWindowViewModel.Instance.InstallState = InstallStates.Installing;
                        PackageHandlingHelper.InstallPackage(installPackagePath, GetAdditionalEnvironment(), InstalledData.IsPreview);
                        MainWindowViewModel.Instance.InstallState = InstallStates.None;
                        break;
                    case ZipFileContentType.Setup:
                        // InstallFromFile extracts the zip and deletes it before running the
                        // installer.
                        installResult = InstallFromFile(installPackagePath, installFile, false);
                        break;
                    case ZipFileContentType.Msi:
                        installResult = InstallFromFile(installPackagePath, installFile, false);
                        break;
                }

                // Only exit code 0 counts as success. Any other code, including the -1 that
                // InstallFromFile returns after an exception, is reported as a setup or MSI error.
                if (installResult == 0)
                {
                    // The license is written only after the package itself has installed, and the
                    // catalogue entry is added only if writing the license succeeds.
                    if (InstallLicense(update))
                    {
                        UpdaterLogger.Log(string.Format("Update {0} installed succesfully.", path));
                        op.Status = InstalledOperationStatus.Ok;
                        var element = new CatalogueElement()
                        {
                            Date = DateTime.Now,
                            InstallationType = InstallationType.Install,
                            InstallationMode = update.Scope,
                            PackageFolder = path,
                            ProductGuid = update.Guid,
                            User = Environment.UserName,
                            Version = update.ManifestVersion,
                        };
                        // Registered with the update's own Scope, unlike InstallAllPendingUpdates.
                        cache.InstallationCatalogue.AddInstallationToCatalogue(element);
                        UpdaterLogger.Log(string.Format("Update {0} registered in catalogue.", path));

                        // The manifest copy goes to
                        // CommonApplicationData\Fenvato\Smartpoint\Installations\<guid>\<version>\manifest.xml,
                        // the same path that GetManifestDataFromHistory reads back.
                        if (!string.IsNullOrEmpty(targetLicenseFilePath) && File.Exists(targetLicenseFilePath))
                        {
                            // CreateDirectory returns the existing folder when it is already
                            // there, so repeated installs of the same version reuse it.
                            var targetFolderPath = Directory.CreateDirectory(Path.Combine(
                                                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                                "Fenvato", "Smartpoint", "Installations", update.Guid.ToString("D"),
                                                update.ManifestVersion)).FullName;

                            if (!string.IsNullOrEmpty(targetFolderPath))
                            {
                                var targetFile = Path.Combine(targetFolderPath, "manifest.xml");

                                // File.Copy without overwrite throws if the target already exists,
                                // so an earlier copy for the same version is deleted first.
                                if (File.Exists(targetFile))
                                {
                                    File.Delete(targetFile);
                                    UpdaterLogger.Log(string.Format("File {0} deleted succesfully.", targetFile));
                                }

                                File.Copy(targetLicenseFilePath, targetFile);
                                FileHelper.SetPathFullPermissions(targetFile);

                                UpdaterLogger.Log(string.Format("File {0} copied succesfully.", targetFile));
                            }
                        }
                    }
                    else
                    {
                        UpdaterLogger.Log(string.Format("Update {0} NOT installed (error on license).", path));
                        op.Reason = "Error on license";
                        op.Status = InstalledOperationStatus.Error;
                    }
                }
                else
                {
                    UpdaterLogger.Log(string.Format("Update {0} NOT installed (error on setup/msi).", path));
                    op.Reason = "Error on msi / setup (or aborted by user)";
                    op.Status = InstalledOperationStatus.Error;
                }

                UpdaterLogger.Log(string.Format("Process finished succesfully!"));
                // This line is also reached for license and setup failures, so the per-item state
                // says finished without errors even when op is Error. InstallAllPendingInstalls
                // recomputes the state from all results afterwards.
                MainWindowViewModel.Instance.InstallState = InstallStates.FinishedWithoutErrors;
            }
            catch (Exception ex)
            {
                UpdaterLogger.LogException(ex);
                op.Status = InstalledOperationStatus.Error;
                // Appends to any Reason set before the throw. A missing zip, for example, yields
                // the "No ZIP file found" message followed by the exception type and message.
                op.Reason += string.Format("\n\rException {0} - {1}", ex.GetType().Name, ex.Message);
                // File.Exists returns false for the empty path, so nothing is deleted when the
                // failure happened before the copy path was known.
                if (File.Exists(targetLicenseFilePath))
                {
                    File.Delete(targetLicenseFilePath);
                }

                return op;
            }

            return op;
        }

        /// <summary>
        /// Uninstall an update located in a target folder.
        /// </summary>
        /// <param name="update">Folder with the update files.</param>
        /// <returns>the result of the uninstall operation.</returns>
        private InstalledOperationData UninstallUpdate(UpdateInfo update)
        {
            UpdaterLogger.Log(string.Format("Preparing uninstallation"));
            var path = update.PackageFolder;
            var op = new InstalledOperationData { Name = update.ManifestName + " " + update.ManifestVersion };

            MainWindowViewModel.Instance.InstallState = InstallStates.Preparing;
            // With uninstall set, CheckLicense returns true whether or not the license file is
            // still present, so this early return happens only when the check itself caught an
            // exception.
            if (!CheckLicense(update, true))
            {
                op.Status = InstalledOperationStatus.Error;
                op.Reason = "The license file hasn't been removed yet";
                return op;
            }

            UpdaterLogger.Log(string.Format("Uninstalling update {0}", path));

            try
            {
                MainWindowViewModel.Instance.InstallState = InstallStates.Preparing;

                #region Zip avaialbility check
                // Unlike InstallUpdate, a missing zip or invalid content returns an Error result
                // directly instead of throwing into the catch. More than one zip still throws from
                // SingleOrDefault.
                string installPackagePath = Directory.GetFiles(path, "*.zip").SingleOrDefault();
                if (installPackagePath == null)
                {
                    string message = string.Format("No ZIP file found in {0}. Skipped.", path);
                    op.Reason = message;
                    UpdaterLogger.Log(message);
                    op.Status = InstalledOperationStatus.Error;
                    return op;
                }
                #endregion

                ZipFileContentType contentType = CheckZipFileContent(installPackagePath, out var installFile);
                if (contentType == ZipFileContentType.Invalid)
                {
                    UpdaterLogger.Log(string.Format("Update {0} was not possible to uninstall (Zip content invalid)", path));
                    op.Status = InstalledOperationStatus.Error;
                    op.Reason = "Invalid package content";
                    return op;
                }
                var installResult = 0;
                switch (contentType)
                {
                    case ZipFileContentType.Manifest:
                        MainWindowViewModel.Instance.InstallState = InstallStates.Uninstalling;
                        PackageHandlingHelper.UninstallPackage(installPackagePath, GetAdditionalEnvironment(), InstalledData.IsPreview);
                        MainWindowViewModel.Instance.InstallState = InstallStates.None;
                        break;
                    case ZipFileContentType.Setup:
                        // Runs the same bundled file as an install, but with the /x argument.
                        installResult = InstallFromFile(installPackagePath, installFile, true);
                        break;
                    case ZipFileContentType.Msi:
                        installResult = InstallFromFile(installPackagePath, installFile, true);
                        break;
                }

                // For manifest packages installResult stays 0, so reaching this branch means
                // UninstallPackage did not throw.
                if (installResult == 0)
                {
                    op.Status = InstalledOperationStatus.Ok;
                    // The uninstallation record is looked up by user, guid and manifest version,
                    // matching the key under which LoadUpdates found it.
                    cache.InstallationCatalogue.RemoveUninstallationFromCatalogue(
                                        cache.InstallationCatalogue.GetUninstallation(Environment.UserName, update.Guid, update.ManifestVersion));
                    UpdaterLogger.Log(string.Format("Update {0} unregistered from catalogue.", path));
                    // Deletes the parent of the version folder, which is the whole application
                    // folder with every cached version; cache\<guid>\1.2.0 removes cache\<guid>.
                    Directory.Delete(Directory.GetParent(update.PackageFolder).FullName, true);
                    UpdaterLogger.Log(string.Format("Plugin with Guid {0} removed from cache.", update.Guid));
                    // A plugin that was never on the exclusion list is not an error here; only the
                    // log line is skipped.
                    if (RemovePluginFromExclusion(update.Guid))
                    {
                        UpdaterLogger.Log(string.Format("Plugin with Guid {0} removed from plugin exclusion list.", update.Guid));
                    }
                }
                else
                {
                    UpdaterLogger.Log(string.Format("Update {0} NOT installed (error on setup/msi).", path));
                    op.Reason = "Error on msi / setup (or aborted by user)";
                    op.Status = InstalledOperationStatus.Error;
                }

                UpdaterLogger.Log(string.Format("Process finished succesfully!"));
            }
            catch (Exception ex)
            {
                UpdaterLogger.LogException(ex);
                op.Status = InstalledOperationStatus.Error;
                op.Reason = string.Format("Exception {0} - {1}", ex.GetType().Name, ex.Message);
                MainWindowViewModel.Instance.InstallState = InstallStates.None;
                // Shutdown asks the application to close with exit code -1 but does not end this
                // method, so execution continues to reset the state and return op.
                Application.Current.Shutdown(-1);
            }

            // The state is reset on every path after the try, so the uninstall loop sees None
            // after each item.
            MainWindowViewModel.Instance.InstallState = InstallStates.None;
            return op;
        }

        /// <summary>
        /// Gets the additional environment configurations for the Smartpoint apps.
        /// </summary>
        /// <returns> a dictionary of environment parameters to configure Smartpoint apps and plugins. </returns>
        private IDictionary<string, string> GetAdditionalEnvironment()
        {
            // Returns an empty dictionary when both paths are empty.
            var temp = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(cachePath))
            {
                // The assignment inside Add also writes the normalized value back to cachePath.
                // C:\Plugins, for example, becomes C:\Plugins\ in both the dictionary and the
                // field, so later calls find it already ending in a backslash.
                temp.Add("SmartpointGlobalPluginsLocation", cachePath = !cachePath.EndsWith(@"\") ? cachePath + @"\" : cachePath);
            }

            if (!string.IsNullOrEmpty(installPath))
            {
                temp.Add("SmartpointLocalPluginsLocation", installPath = !installPath.EndsWith(@"\") ? installPath + @"\" : installPath);
            }
            else if (temp.ContainsKey("SmartpointGlobalPluginsLocation"))
            {
                // Without a local path, the local location falls back to the normalized global
                // one.
                temp.Add("SmartpointLocalPluginsLocation", temp["SmartpointGlobalPluginsLocation"]);
            }

            return temp;
        }

        /// <summary>
        /// Installs a package that contains an msi or setup inside
        /// </summary>
        /// <param name="zipFile">the path to the zip file.</param>
        /// <param name="installFile">the name of the install file to run.</param>
        /// <param name="uninstall">a value indicating if the package is being uninstalled.</param>
        private int InstallFromFile(string zipFile, string installFile, bool uninstall)
        {
            // Stays -1 if anything throws before the process exits, and callers treat -1 as
            // failure.
            int exitCode = -1;
            try
            {
                MainWindowViewModel.Instance.InstallState = InstallStates.Extracting;
                var installFolderPath = UnzipContentFromPackage(zipFile);
                // The zip is deleted right after extraction and before the installer runs, so the
                // package folder no longer holds it even if the installer then fails.
                File.Delete(zipFile);

                // An uninstall passes /x to the bundled file, and an install passes no arguments.
                // In both cases the window style is hidden.
                var startInfo = new ProcessStartInfo
                {
                    FileName = Path.Combine(installFolderPath, installFile),
                    Arguments = uninstall ? "/x" : string.Empty,
                    WindowStyle = ProcessWindowStyle.Hidden,
                };
                MainWindowViewModel.Instance.InstallState = uninstall ? InstallStates.Uninstalling : InstallStates.Installing;
                using (var process = new Process())
                {
                    process.StartInfo = startInfo;
                    process.Start();
                    // Blocks the calling thread until the installer exits, with no timeout.
                    process.WaitForExit();
                    exitCode = process.ExitCode;
                }
                MainWindowViewModel.Instance.InstallState = InstallStates.None;
            }
            catch (Exception ex)
            {
                UpdaterLogger.LogException(ex);
                // Shutdown only requests that the application close, and the method still returns
                // -1.
                Application.Current.Shutdown(-1);
            }

            return exitCode;
        }

        /// <summary>
        /// Checks the license on existent manifest.xml file inside folder.
        /// </summary>
        /// <param name="update">the update about to be installed.</param>
        /// <param name="uninstall">a value indicating if the package is being uninstalled.</param>
        /// <returns><value>true</value> if ok, <value>false</value> if not.</returns>
        private bool CheckLicense(UpdateInfo update, bool uninstall)
        {
            var path = update.PackageFolder;
            // Starts false. Only a validly signed license on install, or any uninstall, sets it to
            // true.
            bool result = false;
            UpdaterLogger.Log($"Start to check license from {path}");

            try
            {
                // Looks for the current user's license file (see GetUserLicense). More than one
                // match makes SingleOrDefault throw, which ends in the catch.
                string licencePath = Directory.GetFiles(path, GetUserLicense()).SingleOrDefault();
                if (licencePath == null)
                {
                    UpdaterLogger.Log(string.Format("License not found in {0}. License not installed.", path));
                    // On uninstall, a missing license counts as already removed and the check
                    // passes.
                    if (uninstall)
                    {
                        UpdaterLogger.Log("License already deleted");
                        result = true;
                    }
                }
                else
                {
                    if (uninstall)
                    {
                        result = true;
                    }
                    else
                    {
                        // On install, the license XML is parsed and its signature must be valid; a
                        // parse failure goes to the catch.
                        var currentLicense = Fenvato.Marketplace.Common.License.FromXml(File.ReadAllText(licencePath));
                        if (!currentLicense.HasValidSignature)
                        {
                            UpdaterLogger.Log(string.Format("License in {0} DOES NOT have valid signature. License not installed.", path));
                        }
                        else
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                UpdaterLogger.LogException(ex);
                // After requesting shutdown, the method reports failure to the caller.
                Application.Current.Shutdown(-1);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Installs the license on registry.
        /// </summary>
        /// <param name="update">the update about to be installed.</param>
        private bool InstallLicense(UpdateInfo update)
        {
            var path = update.PackageFolder;
            UpdaterLogger.Log(string.Format("Start to create license from {0}", path));
            try
            {
                // Runs the same lookup and signature check as CheckLicense, this time after the
                // package has been installed.
                string licencePath = Directory.GetFiles(path, GetUserLicense()).SingleOrDefault();
                if (licencePath == null)
                {
                    UpdaterLogger.Log(string.Format("License not found in {0}. License not installed.", path));
                    return false;
                }

                MainWindowViewModel.Instance.InstallState = InstallStates.Licensing;
                var license = Fenvato.Marketplace.Common.License.FromXml(File.ReadAllText(licencePath));
                if (!license.HasValidSignature)
                {
                    UpdaterLogger.Log(string.Format("License in {0} DOES NOT have valid signature. License not installed.", path));
                    return false;
                }

                // The license's platform key selects the registry location; "Mobile", for example,
                // maps to SOFTWARE\Fenvato\Mobile.
                var platform = license.GetValueByKey("platform");
                string registryPath = string.Empty;

                switch (platform)
                {
                    case "Smartpoint":
                        registryPath = @"Software\Fenvato\Smartpoint\Plugins";
                        break;
                    case "UniversalDesktop":
                        registryPath = @"SOFTWARE\Fenvato\UniversalDesktop";
                        break;
                    case "Mobile":
                        registryPath = @"SOFTWARE\Fenvato\Mobile";
                        break;
                    case "Standalone":
                        registryPath = @"SOFTWARE\Fenvato\Applications";
                        break;
                }

                // Any platform value outside the four cases, including a missing one, leaves the
                // path empty and rejects the license.
                if (string.IsNullOrEmpty(registryPath))
                {
                    UpdaterLogger.Log(string.Format("No platform value found in license. Package can't be installed"));
                    return false;
                }

                UpdaterLogger.Log(string.Format("Creating license key in {0}", registryPath + @"\" + license.Guid.ToString("D")));
                // The log names registryPath\<license guid> as the key created. RequiresAdmin
                // comes from the isAdmin flag that LoadUpdates copied into each UpdateInfo.
                var repository = new LicenseRepository(registryPath, update.RequiresAdmin);
                repository.Save(license);
                UpdaterLogger.Log(string.Format("License key created OK in {0}", path + @"\" + license.Guid.ToString("D")));
                return true;
            }
            catch (Exception ex)
            {
                UpdaterLogger.LogException(ex);
                Application.Current.Shutdown(-1);
                return false;
            }
        }

        /// <summary>
        /// Gets the user license value
        /// </summary>
        /// <returns>the file name based on the current user.</returns>
        private string GetUserLicense()
        {
            // A user named USER gives USER_license.xml, which callers pass to Directory.GetFiles
            // as the search pattern.
            return string.Format("{0}_license.xml", Environment.UserName);
        }

        /// <summary>
        /// Gets Apps that contains priority updates
        /// </summary>
        private void GetPriorityApplications()
        {
            // Only one priority application is registered, taken from the SmartpointAppGuid
            // setting. new Guid throws FormatException if that setting is not a valid GUID, which
            // makes the constructor fail.
            priorityAppGuids.Add(new Guid(Settings.Default.SmartpointAppGuid));
        }

        /// <summary>
        /// Removes plugin from the exclusion list
        /// </summary>
        private bool RemovePluginFromExclusion(Guid guid)
        {
            var result = false;
            // Get plugin exclusions
            var currentPath = Path.Combine(InstalledData.LocalAppDataFolder.FullName, "Smartpoint");
            var pluginExclusionsHandler = new PluginExclusionsHandler(currentPath);
            var excludedPlugin = pluginExclusionsHandler.GetExcludedPlugin(guid);
            // Returns true only when the plugin was listed and has been removed.
            if (excludedPlugin != null)
            {
                pluginExclusionsHandler.RemoveExcludedPlugin(excludedPlugin);
                result = true;
            }
            return result;
        }
    }
}
