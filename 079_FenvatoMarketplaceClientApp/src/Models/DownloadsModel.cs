/*
 * Connects the periodic call-back-home cycle to package downloads. The constructor builds a
 * license manager from registry paths in the settings, then a call-back-home dispatcher bound to
 * the shared MainViewModel and UI context, then a download queue. StartCallbackHomeCycle attaches
 * the handlers and starts the dispatcher. On each successful response, an update helper merges the
 * returned packages into the main view model, and every available package marked as a mandatory
 * update is queued for download. CancelAllPendingTasks stops both the dispatcher and the queue.
 */
using System;
using System.Linq;
using Fenvato.Smartpoint.Marketplace.Core.Dispatchers;
using Fenvato.Smartpoint.Marketplace.Core.Downloader;
using Fenvato.Smartpoint.Marketplace.Core.Helpers;
using Fenvato.Smartpoint.Marketplace.Core.Licensing;
using Fenvato.Smartpoint.Marketplace.Core.Viewmodels;

namespace Fenvato.Marketplace.Client.App.Models
{
    class DownloadsModel
    {
        #region Constructor
        public DownloadsModel(Fenvato.Smartpoint.Marketplace.Core.Viewmodels.MainViewModel mainViewModel)
        {
            this.mainViewModel = mainViewModel;
            var licensesKeyPaths = new ClientLicenseManagerRegPaths
            {
                AppLicensesRegKeyPath = Properties.Settings.Default.AppLicensesRegKeyPath,
                PluginLicensesRegKeyPath = Properties.Settings.Default.PluginLicensesRegKeyPath,
                UniversalDesktopLicensesRegKeyPath = Properties.Settings.Default.UniversalDesktopLicensesRegKeyPath
            };
            var licenseManager = new ClientLicenseManager(licensesKeyPaths);
            callBackHomeDispatcher = new CallBackHomeDispatcher(Properties.Settings.Default.CallBackHomeFrequency, mainViewModel,
                                                                App.UIContext, Helpers.ServicesHelper.GetConfigFilePath(), licenseManager);
            // The queue receives the GetNew method itself rather than a single cache, so each call
            // it makes produces a new cache object.
            _pluginsDownloadsQueue = new PluginsDownloadsQueue(Helpers.PackageCacheFactory.GetNew, App.UIContext);
        }
        #endregion
        /// <summary>
        /// Called from ClientViewModel.StartCallbackCycle after the logged-in user has been copied
        /// into the main view model.
        /// </summary>
        public void StartCallbackHomeCycle()
        {
            callBackHomeDispatcher.WithBeforeHandler(OnBeforeCallbackHome);
            callBackHomeDispatcher.WithSuccesfulHandler(OnSuccesfulCallbackHome);
            callBackHomeDispatcher.WithErrorHandler(OnErrorCallBackHome);
            callBackHomeDispatcher.WithAnywayHandler(OnAlwaysCallBackHome);
            callBackHomeDispatcher.Init();
            callBackHomeDispatcher.Restart(100);
        }

        public void DownloadPackage(Guid guid)
        {
        }

        private void OnAlwaysCallBackHome()
        {
        }

        private void OnErrorCallBackHome(Exception obj)
        {
        }

        /// <summary>
        /// A new helper and cache are built for every response, so no helper state carries over
        /// between callbacks. The download filter runs over all of AvailablePackages, not only the
        /// packages in this response, and MandatoryUpdate alone decides what is queued.
        /// </summary>
        private void OnSuccesfulCallbackHome(Fenvato.Marketplace.Services.Interface.NewUpdatesResponse response)
        {
            // process available updates.
            var updtHelper = new PluginsUpdateResponseHelper(Helpers.PackageCacheFactory.GetNew(), App.UIContext, mainViewModel, "http://localhost:19905/Package/");
            updtHelper.ProcessUpdatedPackages(response.AppPackages, response.PushUpdates);

            // initiate a download of all updatable packages.
            var toDownload = mainViewModel.AvailablePackages.Where(pkg => pkg.MandatoryUpdate).ToList();
            _pluginsDownloadsQueue.EnqueueDownloads(toDownload, false);
        }

        private void OnBeforeCallbackHome()
        {
        }


        #region public methods

        /// <summary>
        /// Marks the package as selected before queuing it through the single-argument
        /// EnqueueDownloads overload.
        /// </summary>
        public void EnqueueDownload(PluginsPackageModel package)
        {
            package.IsSelected = true;
            _pluginsDownloadsQueue.EnqueueDownloads(new[] { package });
        }

        /// <summary>
        /// Pauses the dispatcher, whose success handler feeds the queue, before disposing the
        /// queue. The dispatcher is only paused, not disposed.
        /// </summary>
        public void CancelAllPendingTasks()
        {
            callBackHomeDispatcher.Pause();

            _pluginsDownloadsQueue.Dispose();
        }
        #endregion

        private readonly CallBackHomeDispatcher callBackHomeDispatcher;
        private readonly PluginsDownloadsQueue _pluginsDownloadsQueue;
        private readonly MainViewModel mainViewModel;
    }
}
