/*
 * Reads a remote file's metadata with one web request and downloads files asynchronously through a
 * WebClient. The client's progress and completion events are passed on through this class's own
 * events. Callers subscribe to DownloadProgressChanged and DownloadFileCompleted before calling
 * DownloadFile, because each call creates a fresh WebClient and wires only these relays.
 * ClearEventSubscription drops all subscribers between runs. The WebClient field holds the client
 * of the latest call, so a second call replaces the reference to the first.
 */
using System.Net;
using System.Net.Cache;
using System.ComponentModel;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Model;

namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater
{
    using System;
    using System.Diagnostics;

    class DownloadAction
    {
        internal WebClient WebClient;

        internal event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressChanged;
        internal event EventHandler<AsyncCompletedEventArgs> DownloadFileCompleted;

        /// <summary>
        /// Sends a request with the given method and copies LastModified and ContentLength from the
        /// response. Any exception is traced, and its message is returned in ErrorDescription
        /// rather than thrown, leaving the other fields at their defaults.
        /// </summary>
        internal static RemoteFileInformation GetRemoteFileInformation(string urlSource, string method)
        {
            RemoteFileInformation remoteFileInformation = new RemoteFileInformation();

            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(urlSource);
                httpWebRequest.Method = method;

                using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    remoteFileInformation.LastModified = httpWebResponse.LastModified;
                    remoteFileInformation.ContentLength = httpWebResponse.ContentLength;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceInformation("*** Fenvato.Smartpoint.Plugins.DownloadAction exception ***" + ex.Message);
                remoteFileInformation.ErrorDescription = ex.Message;
            }

            return remoteFileInformation;
        }

        internal void DownloadFile(string absoluteUrl, string downloadedFile)
        {
            WebClient = new WebClient();
            // Turns caching off so the remote copy is always fetched instead of a cached one.
            WebClient.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);

            WebClient.DownloadFileCompleted += RaiseDownloadFileCompleted;
            WebClient.DownloadProgressChanged += RaiseDownloadProgressChanged;
            WebClient.DownloadFileAsync(new Uri(absoluteUrl), downloadedFile);
            WebClient.Dispose();
        }

        internal void RaiseDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (DownloadProgressChanged != null)
            {
                DownloadProgressChanged.Invoke(sender, e);
            }
        }

        internal void RaiseDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (DownloadFileCompleted != null)
            {
                DownloadFileCompleted.Invoke(sender, e);
            }
        }

        internal void ClearEventSubscription()
        {
            DownloadFileCompleted = null;
            DownloadProgressChanged = null;
        }
    }
}
