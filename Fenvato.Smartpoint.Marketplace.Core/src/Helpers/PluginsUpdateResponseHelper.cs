/*
 * Filters the callback home answer down to the packages the user holds a granted licence for and
 * does not already have installed. It builds a PluginsPackageModel for each, with its download
 * address and state, and merges them into the main view model on the UI context. Licence checks go
 * through ClientLicenseManager, the installation state through the cache's installation catalogue
 * for the current Windows user, and the download state through the plugins package cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fenvato.Marketplace.Common;
using Fenvato.Marketplace.Services.Interface;
using Fenvato.Smartpoint.Marketplace.Core.InstallationCatalogue;
using Fenvato.Smartpoint.Marketplace.Core.Licensing;
using Fenvato.Smartpoint.Marketplace.Core.PackageCache;
using Fenvato.Smartpoint.Marketplace.Core.Viewmodels;

namespace Fenvato.Smartpoint.Marketplace.Core.Helpers
{
    /// <summary>
    /// Turns a callback home answer into the packages the client offers: each package the
    /// marketplace granted a licence for (ClientLicenseManager.ReadGrantedLicense) and whose
    /// version is not the one installed; the others are left out.
    /// </summary>
    public class PluginsUpdateResponseHelper
    {
        private readonly PluginsPackageCache cache;
        private readonly SynchronizationContext uiContext;
        private readonly MainViewModel mainViewModel;
        /// <summary>
        /// Used as a plain prefix with nothing inserted after it, so it must end with a separator.
        /// </summary>
        private readonly string packagesBaseUrl;

        /// <param name="packagesBaseUrl">Address the packages download from, as base/guid/version.</param>
        public PluginsUpdateResponseHelper(PluginsPackageCache cache, SynchronizationContext uiContext, MainViewModel mainViewModel, string packagesBaseUrl)
        {
            this.cache = cache;
            this.uiContext = uiContext;
            this.mainViewModel = mainViewModel;
            this.packagesBaseUrl = packagesBaseUrl;
        }

        /// <summary>
        /// Puts the offered packages in the view model's AvailablePackages (replacing an earlier
        /// offer of the same package) and returns them. A pushed package is a mandatory update.
        /// </summary>
        public IList<PluginsPackageModel> ProcessUpdatedPackages(IEnumerable<AppPackageInfo> appPackages, IEnumerable<Guid> pushUpdates)
        {
            // Null lists count as empty, and the set gives a direct lookup of pushed guids per
            // package.
            var pushed = new HashSet<Guid>(pushUpdates ?? Enumerable.Empty<Guid>());
            var offered = new List<PluginsPackageModel>();
            foreach (AppPackageInfo package in appPackages ?? Enumerable.Empty<AppPackageInfo>())
            {
                License license = ClientLicenseManager.ReadGrantedLicense(package);
                if (license == null)
                {
                    continue;
                }

                // A bad version string throws FormatException and ends the whole call. The parsed
                // form is what the catalogue sees, so 01.2 is looked up as 1.2.
                Version version = Version.Parse(package.Version);
                // Only the exact installed version is skipped. None and PendingUpdate (an older
                // version installed) are both offered.
                var installation = cache.InstallationCatalogue.GetInstallationState(Environment.UserName, package.Guid, version.ToString(), PackageScope.User);
                if (installation == InstallationState.Installed)
                {
                    continue;
                }

                PackageTypeEnum packageType;
                // The match is case-insensitive, and an unknown or missing type falls back to
                // Plugin.
                if (!Enum.TryParse(package.PackageType, true, out packageType))
                {
                    packageType = PackageTypeEnum.Plugin;
                }

                ApplicationCache cached = cache[package.Guid];
                // Counts as downloaded only when the cache holds this exact version with a package
                // file.
                bool downloaded = cached != null && cached.GetVersions().Any(v => v.Version == version && v.PackageFile != null);
                // Url example: base B/ and version 1.2 give B/, then the guid in hyphenated D
                // form, then /1.2.
                offered.Add(new PluginsPackageModel
                {
                    Guid = package.Guid,
                    Name = string.IsNullOrEmpty(package.Name) ? license.Name : package.Name,
                    Version = version,
                    Url = string.Format("{0}{1:D}/{2}", packagesBaseUrl, package.Guid, version),
                    MandatoryUpdate = pushed.Contains(package.Guid),
                    PackageType = packageType,
                    Scope = PackageScope.User,
                    License = package.License,
                    State = downloaded ? DownloadStates.DownloadSuccess : DownloadStates.IdleUpdateAvailable
                });
            }

            // Send is synchronous, so AvailablePackages is updated before this method returns.
            Post(() =>
            {
                foreach (PluginsPackageModel model in offered)
                {
                    // ToList copies the matches so that removing does not change the collection
                    // being enumerated. If one answer holds duplicate guids, the last model stays
                    // in AvailablePackages, though all of them are returned.
                    foreach (var earlier in mainViewModel.AvailablePackages.Where(p => p.Guid == model.Guid).ToList())
                    {
                        mainViewModel.AvailablePackages.Remove(earlier);
                    }

                    mainViewModel.AvailablePackages.Add(model);
                }
            });

            return offered;
        }

        private void Post(Action action)
        {
            if (uiContext != null)
            {
                uiContext.Send(_ => action(), null);
            }
            else
            {
                action();
            }
        }
    }
}
