/*
 * Maps the update service's incremental Smartpoint updates to CorePackageModel items. Each item's
 * download state is decided from the running version and the core package cache.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Marketplace.Services.Interface;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.Smartpoint.Marketplace.Core.PackageCache;
using Fenvato.Smartpoint.Marketplace.Core.Viewmodels;

namespace Fenvato.Smartpoint.Marketplace.Core.Helpers
{
    /// <summary>
    /// Turns the incremental updates the update service lists into core packages: a version up to
    /// the running one is Installed, one already in the cache Downloaded, the rest not downloaded.
    /// </summary>
    public class CoreUpdateResponseHelper
    {
        private readonly CorePackageCache cache;

        public CoreUpdateResponseHelper(CorePackageCache cache)
        {
            this.cache = cache;
        }

        public List<CorePackageModel> ProcessUpdatedPackages(IEnumerable<IncrementalUpdatePackageInfo> updates)
        {
            // A null current version makes every update count as not installed.
            var installed = InstalledData.Instance.CurrentVersion;
            ApplicationCache cached = cache[InstalledData.Instance.ProductId];
            // Only cached versions with a package file count as downloaded. No cache entry for the
            // product gives an empty list.
            var cachedVersions = cached != null
                ? cached.GetVersions().Where(v => v.PackageFile != null).Select(v => v.Version).ToList()
                : new List<System.Version>();

            // Gives one model per update, in the given order; updates must not be null. Example:
            // running 2.1 with 2.3 cached, 2.0 gives Installed, 2.2 IdleNotDownloaded and 2.3
            // DownloadSuccess.
            return updates.Select(u => new CorePackageModel
            {
                Guid = u.Guid,
                Name = "Smartpoint " + u.Version,
                Version = u.Version,
                Url = u.Url,
                OrderIndex = u.OrderIndex,
                IntegrityHash = u.IntegrityHash,
                State = installed != null && u.Version <= installed
                    ? DownloadStates.Installed
                    : (cachedVersions.Contains(u.Version) ? DownloadStates.DownloadSuccess : DownloadStates.IdleNotDownloaded)
            }).ToList();
        }
    }
}
