// Stand-in for CefSharp.Wpf.ChromiumWebBrowser (CefSharp.Wpf), which no registry here serves.
// There is no Chromium renderer here: the control keeps the navigation history, fetches each
// address it is sent to (http, https, file; about:blank is empty), reads the page title, hands
// attachments to the download handler, and raises the loading events as a browser does. It draws
// nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        public static readonly DependencyProperty AddressProperty = DependencyProperty.Register(
            nameof(Address),
            typeof(string),
            typeof(ChromiumWebBrowser),
            new FrameworkPropertyMetadata(null, OnAddressChanged));

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            nameof(Title),
            typeof(string),
            typeof(ChromiumWebBrowser),
            new FrameworkPropertyMetadata(null));

        // The title sits in the head of the page, so only its start is read.
        private const int MaxPageChars = 64 * 1024;

        private readonly Stack<string> backHistory = new Stack<string>();
        private readonly Stack<string> forwardHistory = new Stack<string>();
        private readonly BrowserAdapter browser = new BrowserAdapter();
        private bool navigatingInHistory;
        private CancellationTokenSource loadCancellation;

        public ChromiumWebBrowser()
        {
            JavascriptObjectRepository = new JavascriptObjectRepository();
        }

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        /// <summary>The address shown; setting it loads that address.</summary>
        public string Address
        {
            get { return (string)GetValue(AddressProperty); }
            set { SetValue(AddressProperty, value); }
        }

        /// <summary>The title of the loaded page.</summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            private set { SetValue(TitleProperty, value); }
        }

        public bool CanGoBack
        {
            get { return backHistory.Count > 0; }
        }

        public bool CanGoForward
        {
            get { return forwardHistory.Count > 0; }
        }

        public IContextMenuHandler MenuHandler { get; set; }

        public IDownloadHandler DownloadHandler { get; set; }

        public IJavascriptObjectRepository JavascriptObjectRepository { get; private set; }

        public void Load(string url)
        {
            Address = url;
        }

        public void Reload()
        {
            if (!string.IsNullOrEmpty(Address))
            {
                StartLoad(Address);
            }
        }

        public void Back()
        {
            if (!CanGoBack)
            {
                return;
            }

            forwardHistory.Push(Address);
            NavigateInHistory(backHistory.Pop());
        }

        public void Forward()
        {
            if (!CanGoForward)
            {
                return;
            }

            backHistory.Push(Address);
            NavigateInHistory(forwardHistory.Pop());
        }

        /// <summary>Stops the load in progress, if any.</summary>
        public void Stop()
        {
            if (loadCancellation != null)
            {
                loadCancellation.Cancel();
                loadCancellation = null;
            }
        }

        /// <summary>Opens the developer tools window; there are none to open in this stand-in.</summary>
        public void ShowDevTools()
        {
            browser.GetHost().ShowDevTools();
        }

        private static void OnAddressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ChromiumWebBrowser)d;
            var oldAddress = (string)e.OldValue;

            if (!control.navigatingInHistory)
            {
                if (!string.IsNullOrEmpty(oldAddress))
                {
                    control.backHistory.Push(oldAddress);
                }

                control.forwardHistory.Clear();
            }

            if (!string.IsNullOrEmpty((string)e.NewValue))
            {
                control.StartLoad((string)e.NewValue);
            }
        }

        private void NavigateInHistory(string address)
        {
            navigatingInHistory = true;
            try
            {
                Address = address;
            }
            finally
            {
                navigatingInHistory = false;
            }
        }

        private void StartLoad(string address)
        {
            Stop();
            var cancellation = new CancellationTokenSource();
            loadCancellation = cancellation;

            RaiseLoadingStateChanged();

            Task.Run(() => Fetch(address, cancellation.Token))
                .ContinueWith(task => Dispatcher.BeginInvoke(new Action(() => EndLoad(cancellation, task))));
        }

        private void EndLoad(CancellationTokenSource cancellation, Task<PageResult> task)
        {
            // A stopped or superseded load raises no event at all here, whereas in CefSharp a
            // stopped navigation still reports a load error and a change of loading state.
            if (cancellation.IsCancellationRequested)
            {
                return;
            }

            loadCancellation = null;

            // A page that could not be fetched (the exception is read so it counts as observed)
            // ends the load with the address as its title, as a browser shows an error page.
            PageResult page = task.IsFaulted && task.Exception != null ? null : task.Result;
            if (page != null && page.Download != null)
            {
                Download(page);
            }
            else
            {
                Title = page != null && page.Title != null ? page.Title : Address;
            }

            // Both events run on the WPF dispatcher thread here, whereas CefSharp raises
            // FrameLoadEnd and LoadingStateChanged on a CEF thread, so handlers written against it
            // marshal to the UI themselves.
            FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(browser, new MainFrame()));
            RaiseLoadingStateChanged();
        }

        private void RaiseLoadingStateChanged()
        {
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(browser, CanGoBack, CanGoForward));
        }

        private static PageResult Fetch(string address, CancellationToken cancellation)
        {
            Uri uri;
            if (!Uri.TryCreate(address, UriKind.Absolute, out uri) || uri.Scheme == "about")
            {
                return new PageResult();
            }

            WebRequest request = WebRequest.Create(uri);
            using (cancellation.Register(request.Abort))
            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                string disposition = response.Headers["Content-Disposition"];
                // Only an attachment disposition makes a download here. Chromium also downloads a
                // response whose MIME type it cannot display, which this stub reads as a page
                // instead.
                if (disposition != null && disposition.IndexOf("attachment", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    var buffer = new MemoryStream();
                    stream.CopyTo(buffer);
                    Match fileName = Regex.Match(disposition, "filename\\s*=\\s*\"?([^\";]+)\"?", RegexOptions.IgnoreCase);
                    return new PageResult
                    {
                        Download = buffer.ToArray(),
                        SuggestedFileName = fileName.Success ? fileName.Groups[1].Value.Trim() : Path.GetFileName(uri.LocalPath)
                    };
                }

                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    var chars = new char[MaxPageChars];
                    int count = reader.ReadBlock(chars, 0, chars.Length);
                    Match title = Regex.Match(new string(chars, 0, count), "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    return new PageResult { Title = title.Success ? WebUtility.HtmlDecode(title.Groups[1].Value.Trim()) : null };
                }
            }
        }

        private void Download(PageResult page)
        {
            if (DownloadHandler == null)
            {
                // With no handler a download is cancelled.
                return;
            }

            var item = new DownloadItem { SuggestedFileName = page.SuggestedFileName };
            var callback = new BeforeDownloadCallback();

            DownloadHandler.OnBeforeDownload(this, browser, item, callback);
            if (callback.DownloadPath == null)
            {
                // The handler did not continue the download, so it is cancelled.
                return;
            }

            string path = callback.DownloadPath;
            if (!Path.IsPathRooted(path))
            {
                path = Path.Combine(Path.GetTempPath(), path);
            }

            File.WriteAllBytes(path, page.Download);
            item.FullPath = path;
            item.IsComplete = true;
            // OnDownloadUpdated is called once, after the whole file has been fetched into memory
            // and written. CefSharp calls it repeatedly as the download progresses.
            DownloadHandler.OnDownloadUpdated(this, browser, item, new DownloadItemCallback());
        }

        private sealed class PageResult
        {
            public string Title;
            public byte[] Download;
            public string SuggestedFileName;
        }

        private sealed class BrowserAdapter : IBrowser, IBrowserHost
        {
            public IBrowserHost GetHost()
            {
                return this;
            }

            public void ShowDevTools()
            {
            }
        }

        private sealed class MainFrame : IFrame
        {
            public bool IsMain
            {
                get { return true; }
            }
        }

        private sealed class BeforeDownloadCallback : IBeforeDownloadCallback
        {
            public string DownloadPath { get; private set; }

            public bool IsDisposed { get; private set; }

            public void Continue(string downloadPath, bool showDialog)
            {
                // There is no save dialog here: the file goes to the path given.
                DownloadPath = string.IsNullOrEmpty(downloadPath) ? null : downloadPath;
            }

            public void Dispose()
            {
                IsDisposed = true;
            }
        }

        private sealed class DownloadItemCallback : IDownloadItemCallback
        {
        }
    }
}
