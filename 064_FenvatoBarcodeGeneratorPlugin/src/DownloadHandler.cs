/*
 * Turns CefSharp's download callbacks into plain .NET events. Before a download starts, it raises
 * one event and then lets the download continue through a Save As dialog. Every later progress
 * update is raised as a second event, so a subscriber can act once the item is complete.
 */
using System;
using CefSharp;

namespace Fenvato.Barcode.Generator.Plugin
{
    public class DownloadHandler : IDownloadHandler
    {
        /// <summary>
        /// Fires when the BrowserControl downloads a file
        /// </summary>
        public event EventHandler<DownloadItem> OnBeforeDownloadFired;

        public event EventHandler<DownloadItem> OnDownloadUpdatedFired;

        public void OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser,
            DownloadItem downloadItem, IBeforeDownloadCallback callback)
        {
            this.OnBeforeDownloadFired?.Invoke(this, downloadItem);

            // Continue is called only on a live callback, and the using block releases the
            // callback right after, so each download is continued once.
            if (!callback.IsDisposed)
            {
                using (callback)
                {
                    callback.Continue(downloadItem.SuggestedFileName, showDialog: true);
                }
            }
        }

        public void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser,
            DownloadItem downloadItem, IDownloadItemCallback callback)
        {
            this.OnDownloadUpdatedFired?.Invoke(this, downloadItem);
        }
    }
}
