/*
 * Turns a list of incremental update descriptions into core package models, queues downloads for
 * the packages not yet installed, and when they finish rebuilds the update catalogue XML and
 * pushes an updates alert. A static in-progress flag, which GetUpdatesDispatcher reads to skip
 * polling, is set by StartDownloadingSmartpointUpdates and cleared by Reset; Reset runs on
 * completion, on constructor failure and on Dispose. Callers construct the helper, subscribe to
 * DownloadsFinished, then call StartDownloadingSmartpointUpdates. The event fires with isError
 * false at once when nothing needs downloading, and otherwise from the queue's completion
 * callback.
 */
namespace Fenvato.Smartpoint.Plugins.SmartpointUpdates.Helpers
{
    using System.IO;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using InstallationData;
    using Fenvato.Marketplace.Services.Interface;
    using Marketplace.Core;
    using Marketplace.Core.Downloader;
    using Marketplace.Core.Helpers;
    using Marketplace.Core.SmartpointUpdateCatalogue;
    using Marketplace.Core.Viewmodels;
    using Smartpoint.CommonLibrary.Interfaces;
    using Smartpoint.Helpers.AgentAlerts;
    using Alerts;

    internal class DownloadHelper : IDisposable
    {
        public delegate void DownloadsFinishedHandler(DownloadHelper sender, bool isError);

        #region Private Members

        /// <summary>
        /// Input list from the constructor; Dispose clears it and drops the reference.
        /// </summary>
        private List<IncrementalUpdatePackageInfo> IncrementalUpdatesList;
        /// <summary>
        /// Package models sorted by OrderIndex; UpdateCatalogue numbers the catalogue entries in
        /// this order.
        /// </summary>
        private List<CorePackageModel> SmartpointUpdatesPackages;

        /// <summary>
        /// Static, so one flag covers every instance, and any instance's Reset clears it for all of
        /// them.
        /// </summary>
        private static bool isDownloadInProgress;

        #endregion

        #region Properties

        private CoreDownloadsQueue CoreDownloadsQueue { get; set; }

        #endregion

        #region Public Members

        public event DownloadsFinishedHandler DownloadsFinished;

        public static bool IsDownloadInProgress => isDownloadInProgress;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadHelper"/> class.
        /// </summary>
        /// <param name="updateInfoList">The update information list.</param>
        public DownloadHelper(List<IncrementalUpdatePackageInfo> updateInfoList)
        {
            IncrementalUpdatesList = updateInfoList;
            try
            {
                // The factory is passed as a method group, so each time the queue invokes it, a
                // fresh cache is built.
                this.CoreDownloadsQueue = new CoreDownloadsQueue(CoreCacheFactory.GetNew, Plugin.Context);

                CoreDownloadsQueue.CoreUpdatesDownloaded += (s, args) =>
                {
                    if (!args.IsAnyError)
                    {
                        // We update the catalogue once the updates have been downloaded, before installing
                        UpdateCatalogue();

                        Plugin.Context.Send(x =>
                        {
                            // Any existing alert of the same category is removed before the new
                            // one is pushed, so the new alert replaces it rather than sitting
                            // beside it.
                            var alert = UpdatesAgentAlertMessage.NewSmartpointUpdatesMessage();
                            var message = AgentAlertsHelper.Instance.MessagesCollection
                                .FirstOrDefault(a => a.Category == alert.Category);
                            if (message != null)
                            {
                                AgentAlertsHelper.Instance.MessagesCollection.Remove(message);
                            }

                            AgentAlertsHelper.Instance.PushMessage(alert, false, true);
                        }, null);
                    }
                    else
                    {
                        foreach (var error in args.ErrorDescriptions)
                        {
                            if (!string.IsNullOrEmpty(error.Value))
                            {
                                // Errors keyed by the installed product id get their own wording,
                                // and errors with an empty description are not logged.
                                if (error.Key.Equals(InstalledData.Instance.ProductId))
                                {
                                    MpTracing.TraceWarning(
                                        $"ERROR: Smartpoint product {error.Key.ToString("D")} couldn't be updated: {error.Value}");
                                }
                                else
                                {
                                    MpTracing.TraceWarning($"ERROR: Update {error.Key.ToString("D")}: {error.Value}");
                                }
                            }
                        }
                    }

                    // Reset runs before the event, so handlers already see IsDownloadInProgress as
                    // false; it also disposes the queue that raised this callback.
                    Reset();
                    this.DownloadsFinished?.Invoke(this, args.IsAnyError);
                };
            }
            catch (Exception ex)
            {
                // A failed setup is logged and not rethrown, so the constructor still returns an
                // instance with the flag cleared.
                Reset();
                MpTracing.TraceError(ex, ex.Message);
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // Reset also clears the shared static flag, so disposing any instance ends the
            // in-progress state for all of them.
            Reset();
            if (CoreDownloadsQueue != null)
            {
                CoreDownloadsQueue.Dispose();
                CoreDownloadsQueue = null;
            }
            if (IncrementalUpdatesList != null)
            {
                IncrementalUpdatesList.Clear();
                IncrementalUpdatesList = null;
            }
            if (SmartpointUpdatesPackages != null)
            {
                SmartpointUpdatesPackages.Clear();
                SmartpointUpdatesPackages = null;
            }
        }

        /// <summary>
        /// Start downloading the need Smartpoint updates.
        /// </summary>
        internal void StartDownloadingSmartpointUpdates()
        {
            // Set before any work, so the dispatcher's next tick skips its request while packages
            // are processed or downloaded.
            isDownloadInProgress = true;

            SmartpointUpdatesPackages = new List<CorePackageModel>();

            // Convert IncrementalUpdatePackageInfo to CorePackageModel.
            var packages = new CoreUpdateResponseHelper(CoreCacheFactory.GetNew()).ProcessUpdatedPackages(IncrementalUpdatesList);
            // Sorting affects only the stored list used for the catalogue; the download selection
            // below filters the unsorted result.
            SmartpointUpdatesPackages = packages.OrderBy(p => p.OrderIndex).ToList();

            // Download all pending packages.
            var packagesToDownload = packages.Where(p => p.State != DownloadStates.Installed).ToList();
            // Packages already in the Installed state are not downloaded again. If every package
            // is installed, the catalogue is rebuilt and completion is signalled synchronously.
            if (packagesToDownload.Any())
            {
                CoreDownloadsQueue.EnqueueDownloads(packagesToDownload.ToList<IPackageModel>(), false);
            }
            else
            {
                UpdateCatalogue();
                // An empty input list skips the alert. Otherwise an alert is pushed only if none
                // of that category exists yet, which keeps any current one.
                if (IncrementalUpdatesList.Any())
                {
                    Plugin.Context.Send(x =>
                    {
                        // If there are no packages to download, it means that updates were already installed 
                        // and updates banner was not created.
                        var alert = UpdatesAgentAlertMessage.NewSmartpointUpdatesMessage();
                        if (!AgentAlertsHelper.Instance.MessagesCollection.Any(a => a.Category == alert.Category))
                        {
                            AgentAlertsHelper.Instance.PushMessage(alert, false, true);
                        }
                    }, null);
                }

                Reset();
                this.DownloadsFinished?.Invoke(this, false);
            }
        }

        internal void Reset()
        {
            CoreDownloadsQueue?.Dispose();
            isDownloadInProgress = false;
        }

        /// <summary>
        /// Deletes the existing catalogue file first, so the catalogue is rebuilt from the current
        /// stored package list alone.
        /// </summary>
        private void UpdateCatalogue()
        {
            string folder = InstalledData.Instance.CoreDir;
            var filePath = Path.Combine(folder, "SmartpointUpdateCatalogue.xml");
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            int orderIndex = 0;
            SmartpointUpdateCatalogueHandler catalogueHelper = new SmartpointUpdateCatalogueHandler(folder);
            SmartpointUpdatesPackages.ForEach(p =>
            {
                // Catalogue indexes start at 1 and follow list order, not the packages' own
                // OrderIndex values. For example, packages with OrderIndex 5, 2 and 9 are sorted
                // to 2, 5, 9 and written as 1, 2, 3.
                orderIndex++;

                // Each entry points at CoreCacheDir, then the product id, then the version, and
                // records the local time of writing and a fixed updater version of 1.0.0.0.
                SPCatalogueElement smartpointPackage = new SPCatalogueElement
                {
                    OrderIndex = orderIndex,
                    UpdateGuid = p.Guid,
                    Version = p.Version.ToString(),
                    Datetime = DateTime.Now,
                    PackageFolder = Path.Combine(InstalledData.Instance.CoreCacheDir, InstalledData.Instance.ProductId.ToString("D"), p.Version.ToString()),
                    IsSilent = false,
                    UpdaterVersion = new Version("1.0.0.0")
                };

                catalogueHelper.AddOrModifyUpdateInCatalogue(smartpointPackage);
            });
        }
    }
}
