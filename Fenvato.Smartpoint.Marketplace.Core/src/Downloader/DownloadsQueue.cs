using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Smartpoint.Marketplace.Core.Helpers.Manifests;
using Fenvato.Smartpoint.Marketplace.Core.PackageCache;
using Fenvato.Smartpoint.Marketplace.Core.Viewmodels;

namespace Fenvato.Smartpoint.Marketplace.Core.Downloader
{
    /// <summary>
    /// Downloads packages one after the other on a worker thread into a package cache
    /// (cache\guid\version\), setting each package's State on the UI context as it goes:
    /// DownloadInProgress, then DownloadSuccess, DownloadErrorConnection (the server could not be
    /// reached or answered an error) or DownloadErrorGeneric; packages still queued when the queue
    /// is disposed become DownloadCancelled.
    /// </summary>
    public abstract class DownloadsQueue<TCache, TPackage> : IDisposable
        where TCache : PackageCacheBase
        where TPackage : class, IPackageModel
    {
        private readonly Func<TCache> cacheFactory;
        private readonly SynchronizationContext uiContext;
        private readonly BlockingCollection<TPackage> queue = new BlockingCollection<TPackage>();
        private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
        private readonly Dictionary<Guid, string> errors = new Dictionary<Guid, string>();
        private readonly Task worker;

        protected DownloadsQueue(Func<TCache> cacheFactory, SynchronizationContext uiContext)
        {
            this.cacheFactory = cacheFactory;
            this.uiContext = uiContext;
            worker = Task.Factory.StartNew(Work, TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// Queues the packages; userRequested tells a download the user asked for from an
        /// automatic one (in the trace).
        /// </summary>
        public void EnqueueDownloads(IEnumerable<TPackage> packages, bool userRequested = true)
        {
            foreach (TPackage package in packages)
            {
                MpTracing.TraceInfo("{0} download of {1} {2} queued", userRequested ? "User" : "Automatic", package.Guid, package.Version);
                queue.Add(package);
            }
        }

        public void Dispose()
        {
            if (cancellation.IsCancellationRequested)
            {
                return;
            }

            cancellation.Cancel();
            queue.CompleteAdding();
            foreach (TPackage package in queue.ToList())
            {
                SetState(package, DownloadStates.DownloadCancelled);
            }
        }

        /// <summary>
        /// Stores what the updater needs beside the downloaded zip.
        /// </summary>
        protected abstract void CompleteDownload(TPackage package, string versionFolder);

        /// <summary>
        /// The application the package is cached under.
        /// </summary>
        protected virtual Guid GetApplicationGuid(TPackage package)
        {
            return package.Guid;
        }

        /// <summary>
        /// File name the package's zip is stored under.
        /// </summary>
        protected abstract string PackageFileName { get; }

        /// <summary>
        /// Raised when the queue ran empty, with the errors of the downloads since the last time.
        /// </summary>
        protected virtual void OnQueueEmptied(IDictionary<Guid, string> downloadErrors)
        {
        }

        private void Work()
        {
            try
            {
                while (!queue.IsCompleted)
                {
                    TPackage package = queue.Take(cancellation.Token);
                    Download(package);
                    if (queue.Count == 0)
                    {
                        var downloadErrors = new Dictionary<Guid, string>(errors);
                        errors.Clear();
                        Post(() => OnQueueEmptied(downloadErrors));
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void Download(TPackage package)
        {
            SetState(package, DownloadStates.DownloadInProgress);
            try
            {
                TCache cache = cacheFactory();
                string versionFolder = cache.GetVersionFolder(GetApplicationGuid(package), package.Version);
                string target = Path.Combine(versionFolder, PackageFileName);
                string partial = target + ".part";
                using (var client = new WebClient())
                {
                    client.DownloadFile(package.Url, partial);
                }

                if (File.Exists(target))
                {
                    File.Delete(target);
                }

                File.Move(partial, target);
                CompleteDownload(package, versionFolder);
                SetState(package, DownloadStates.DownloadSuccess);
            }
            catch (WebException ex)
            {
                MpTracing.TraceError(ex, "Download of {0} {1} failed", package.Guid, package.Version);
                errors[package.Guid] = ex.Message;
                SetState(package, DownloadStates.DownloadErrorConnection);
            }
            catch (Exception ex)
            {
                MpTracing.TraceError(ex, "Download of {0} {1} failed", package.Guid, package.Version);
                errors[package.Guid] = ex.Message;
                SetState(package, DownloadStates.DownloadErrorGeneric);
            }
        }

        private void SetState(TPackage package, DownloadStates state)
        {
            Post(() => package.State = state);
        }

        private void Post(Action action)
        {
            if (uiContext != null)
            {
                uiContext.Post(_ => action(), null);
            }
            else
            {
                action();
            }
        }
    }

    /// <summary>
    /// Downloads marketplace packages; beside each zip it stores the install manifest (the
    /// package's scope) and the user's licence (user_license.xml) for the updater.
    /// </summary>
    public class PluginsDownloadsQueue : DownloadsQueue<PluginsPackageCache, PluginsPackageModel>
    {
        public PluginsDownloadsQueue(Func<PluginsPackageCache> cacheFactory, SynchronizationContext uiContext)
            : base(cacheFactory, uiContext)
        {
        }

        protected override string PackageFileName
        {
            get { return "package.zip"; }
        }

        protected override void CompleteDownload(PluginsPackageModel package, string versionFolder)
        {
            ManifestExtensions.WriteMarketplaceManifest(versionFolder, package.Scope);
            if (!string.IsNullOrEmpty(package.License))
            {
                File.WriteAllText(Path.Combine(versionFolder, Environment.UserName + "_license.xml"), package.License);
            }
        }
    }

    /// <summary>
    /// The downloads of a batch are over: IsAnyError tells whether one failed, ErrorDescriptions
    /// gives the error of each failed update by guid.
    /// </summary>
    public class CoreUpdatesDownloadedEventArgs : EventArgs
    {
        public CoreUpdatesDownloadedEventArgs(IDictionary<Guid, string> errorDescriptions)
        {
            ErrorDescriptions = errorDescriptions;
        }

        public bool IsAnyError
        {
            get { return ErrorDescriptions.Any(); }
        }

        public IDictionary<Guid, string> ErrorDescriptions { get; private set; }
    }

    /// <summary>
    /// Downloads Smartpoint updates (binaries.zip) into the core cache under the installed
    /// product's guid, with the install manifest holding the update's integrity hash.
    /// </summary>
    public class CoreDownloadsQueue : DownloadsQueue<CorePackageCache, IPackageModel>
    {
        public CoreDownloadsQueue(Func<CorePackageCache> cacheFactory, SynchronizationContext uiContext)
            : base(cacheFactory, uiContext)
        {
        }

        public event EventHandler<CoreUpdatesDownloadedEventArgs> CoreUpdatesDownloaded;

        protected override string PackageFileName
        {
            get { return "binaries.zip"; }
        }

        protected override Guid GetApplicationGuid(IPackageModel package)
        {
            return Fenvato.Smartpoint.InstallationData.InstalledData.Instance.ProductId;
        }

        protected override void CompleteDownload(IPackageModel package, string versionFolder)
        {
            var core = package as CorePackageModel;
            if (core != null && !string.IsNullOrEmpty(core.IntegrityHash))
            {
                ManifestExtensions.WriteSmartpointManifest(versionFolder, core.IntegrityHash);
            }
        }

        protected override void OnQueueEmptied(IDictionary<Guid, string> downloadErrors)
        {
            CoreUpdatesDownloaded?.Invoke(this, new CoreUpdatesDownloadedEventArgs(downloadErrors));
        }
    }
}
