// Stand-in for the browser interfaces of CefSharp (IWebBrowser, IBrowser, IBrowserHost, IFrame)
// and the load event arguments, which no registry here serves. Only the members the product uses.
using System;

namespace CefSharp
{
    /// <summary>A browser control (the product only passes it on to its handlers).</summary>
    public interface IWebBrowser
    {
    }

    /// <summary>The browser behind a control.</summary>
    public interface IBrowser
    {
        IBrowserHost GetHost();
    }

    public interface IBrowserHost
    {
        /// <summary>Opens the developer tools window; there are none to open in this stand-in.</summary>
        void ShowDevTools();
    }

    /// <summary>A frame of a page.</summary>
    public interface IFrame
    {
        bool IsMain { get; }
    }

    /// <summary>Raised when a frame has finished loading.</summary>
    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IBrowser browser, IFrame frame)
        {
            Browser = browser;
            Frame = frame;
        }

        public IBrowser Browser { get; private set; }

        public IFrame Frame { get; private set; }
    }

    /// <summary>Raised when loading starts or stops, with the state of the history.</summary>
    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(IBrowser browser, bool canGoBack, bool canGoForward)
        {
            Browser = browser;
            CanGoBack = canGoBack;
            CanGoForward = canGoForward;
        }

        public IBrowser Browser { get; private set; }

        public bool CanGoBack { get; private set; }

        public bool CanGoForward { get; private set; }
    }
}
