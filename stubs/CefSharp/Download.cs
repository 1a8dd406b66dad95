// Stand-in for the download handler types of CefSharp, which no registry here serves. Only the
// members the product implements or calls.
using System;

namespace CefSharp
{
    /// <summary>Told when the browser starts a download and as it goes on.</summary>
    public interface IDownloadHandler
    {
        void OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback);

        void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback);
    }

    /// <summary>A file being downloaded.</summary>
    public class DownloadItem
    {
        /// <summary>The file name the server suggests.</summary>
        public string SuggestedFileName { get; set; }

        /// <summary>Where the file is written.</summary>
        public string FullPath { get; set; }

        public bool IsComplete { get; set; }
    }

    /// <summary>Decides where a download goes; the download starts once Continue is called.</summary>
    public interface IBeforeDownloadCallback : IDisposable
    {
        bool IsDisposed { get; }

        void Continue(string downloadPath, bool showDialog);
    }

    public interface IDownloadItemCallback
    {
    }
}
