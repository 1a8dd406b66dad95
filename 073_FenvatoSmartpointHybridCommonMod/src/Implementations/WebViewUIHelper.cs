using System;
using System.Linq;
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Search.Helpers;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Controls;
using Fenvato.Smartpoint.HybridCommonModule.Enums;
using Fenvato.Smartpoint.HybridCommonModule.Implementations.Common;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.HybridCommonModule.Models;
using Fenvato.Smartpoint.HybridCommonModule.Properties;
using Fenvato.Smartpoint.HybridCommonModule.Wrappers;

namespace Fenvato.Smartpoint.HybridCommonModule.Implementations
{
    /// <summary>
    /// Implementation of <see cref="IWebViewUIHelper"/>.
    /// </summary>
    public class WebViewUIHelper : UIHelperWrapper, IWebViewUIHelper
    {
        private static readonly ResourceDictionary CustomWindowResourceDictionary = new ResourceDictionary() { Source = new Uri("/Fenvato.Smartpoint.HybridCommonModule;component/Styles/HybridStyles.xaml", UriKind.RelativeOrAbsolute) };
        /// <summary>
        /// Starts as the enum's default value when the single-argument constructor is used, and is
        /// then rewritten by UpdateBrowserTitleMode on each call that passes a non-null URL.
        /// </summary>
        private BrowserTitleMode browserTitleMode;

        public WebViewUIHelper(string windowId) : base(windowId)
        {
        }

        public WebViewUIHelper(string windowId, BrowserTitleMode browserTitleMode) : base(windowId)
        {
            this.browserTitleMode = browserTitleMode;
        }
        /// <summary>
        /// Returns the current mode unchanged for a null URL or when the mode is AlwaysFixed.
        /// Otherwise the mode becomes AlwaysBlank if the query contains "app=companion" in any letter
        /// case, and Normal if it does not. The result is stored, so later controls built by this
        /// helper use it too.
        /// </summary>
        public BrowserTitleMode UpdateBrowserTitleMode(Uri url)
        {
            if (url == null)
            {
                return browserTitleMode;
            }

            // do not change if configured title mode is set to always fixed
            if (browserTitleMode == BrowserTitleMode.AlwaysFixed)
            {
                return browserTitleMode;
            }

            string query = url.Query ?? String.Empty;
            // A plain substring test, so "?x=1&APP=Companion" counts as a match, and so does a
            // longer value that starts with "companion".
            this.browserTitleMode = query.IndexOf("app=companion", StringComparison.OrdinalIgnoreCase) >= 0
                                        ? BrowserTitleMode.AlwaysBlank
                                        : BrowserTitleMode.Normal;
            return browserTitleMode;
        }

        /// <summary>
        /// Gets the WebView2 Host Window <see cref="ISmartpointWindow"/>
        /// </summary>
        /// <returns><see cref="ISmartpointWindow"/></returns>
        public ISmartpointWindow GetWebView2HostWindow()
        {
            // Looks only at windows owned by the terminal's owner window and matches on this
            // helper's window id. The result is null when no such window is open or OwnedWindows
            // is null.
            return UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentSmartTerminalWindow).OwnedWindows?
                .OfType<ISmartpointWindow>().FirstOrDefault(foundWindow => foundWindow.SmartWindowID == this.WindowId);
        }

        /// <summary>
        /// Gets <see cref="WebViewBrowserContext"/>
        /// </summary>
        /// <returns><see cref="WebViewBrowserContext"/></returns>
        public WebViewBrowserContext GetWebViewBrowserContext()
        {
            var window = GetWebView2HostWindow();
            var smartBrowser = GetSmartWebView2Browser();
            var browser = GetWebView2Browser();

            return WebViewBrowserContext.Create(window, smartBrowser, browser);
        }

        /// <summary>
        /// Creates WebView2 browser control which will be used for launching WebView.
        /// </summary>
        /// <param name="runningInEmbedMode">Specifies if the window will run in embed mode or not.</param>
        /// <param name="onAddressChange">Event handler which will be invoked when the browser address changes.</param>
        /// <param name="onCloseAndExit">Event handler which will be invoked when the browser control is closed and cient-side exit event is raised.</param>
        /// <param name="isModal">Specifies weather window is launched in modal mode or not.</param>
        /// <returns>>The created <see cref="SmartWebView2BrowserControl"/> with specified data and event handlers.</returns>
        public SmartWebView2BrowserControl CreateWebView2BrowserControl(
            bool runningInEmbedMode,
            Action<string> onAddressChange,
            Action onCloseAndExit,
            bool isModal = false)
        {
            Tracing.LogInformation($"Creating WebView2 browser control with {browserTitleMode} browser title mode.");
            SmartWebView2BrowserControl wb = new SmartWebView2BrowserControl(browserTitleMode, runningInEmbedMode);
            wb.AddressChanged += (string newUrl) => onAddressChange?.Invoke(newUrl);
            // The expiry message is shown only if the host window is still found. Embedded
            // controls have no host window, so an expired page in the side panel is neither
            // reported nor closed here.
            wb.PageExpired += () =>
            {
                var windowToBeClosed = GetWebView2HostWindow();
                if (windowToBeClosed != null)
                {
                    ShowMessage("The page has been expired and will be closed. Please relaunch to search again.");
                    windowToBeClosed.Close();
                }
            };
            wb.CloseAndExitClicked += () => onCloseAndExit?.Invoke();
            // The DPI compensation runs once per saved settings. The flag is set before zooming,
            // so every later modal launch restores the saved zoom. For example, at 144 DPI the
            // scale is 1.5 and the zoom becomes about 0.667.
            if (isModal && !Settings.Default.IsZoomFactorSaved)
            {
                Settings.Default.IsZoomFactorSaved = true;
                double systemScale = GetSystemDpiScale();
                wb.SetZoomLevel(1 / systemScale);
            }
            else
            {
                wb.RestoreZoomLevel();
            }

            return wb;
        }

        /// <summary>
        /// Creates the WebView2 window with the WebView2 browser.
        /// </summary>
        /// <param name="url">The URL which the browser should be navigated to.</param>
        /// <param name="title">The window title.</param>
        /// <param name="host">The host data transfer object.</param>
        /// <param name="onAddressChange">Event handler which will be invoked when the browser address changes.</param>
        /// <param name="onCloseAndExit">Event handler which will be invoked when the browser control is closed and cient-side exit event is raised.</param>
        /// <param name="id">The identifier of the smart Window</param>
        /// <param name="isModal">Specifies weather window is launched in modal mode or not.</param>
        /// <returns>The created <see cref="ISmartpointWindow"/> with specified settings.</returns>
        public ISmartpointWindow CreateWebView2Browser(Uri url, string title, WebView2HostObject host, Action<string> onAddressChange, Action onCloseAndExit, string id = "WebView2Browser", bool isModal = false)
        {
            var window = UIHelper.Instance.CreateNewSmartpointWindow(id);
            // This must run before the title is set, because it can change browserTitleMode from
            // the URL. The embedded path never calls it, so that path keeps the mode the helper
            // already has.
            UpdateBrowserTitleMode(url);
            window.WindowStyle = WindowStyle.None;
            // AlwaysBlank mode leaves the title empty. AlwaysFixed overrides the title below with the
            // configured fixed text.
            window.Title = this.browserTitleMode == BrowserTitleMode.Normal ? title : string.Empty;
            if (this.browserTitleMode == BrowserTitleMode.AlwaysFixed)
            {
                window.Title = Settings.Default.FixedBrowserTitle;
            }
            window.NoClose = false;
            var style = HybridWindowSetting.TryGetStyle(id);
            bool isEmbedMode = false;
            // A style keyed by the window id in HybridStyles.xaml is what marks the window as
            // running in embed mode.
            if (style != null)
            {
                window.Style = style;
                isEmbedMode = true;
            }

            // A window that already holds a browser control is reused. Only the host object and
            // the address change, and the earlier handlers and Closed hook stay as they were.
            var wb = window.Content as SmartWebView2BrowserControl;
            if (wb == null)
            {
                wb = this.CreateWebView2BrowserControl(isEmbedMode, onAddressChange, onCloseAndExit, isModal);
                wb.CloseVisibility = this.GetNoClose() ? Visibility.Collapsed : Visibility.Visible;
                // Closes the browser control when its window closes.
                window.Closed += (object a, EventArgs b) =>
                {
                    if (wb != null)
                    {
                        wb.Close();
                    }
                };

                window.Content = wb;
            }

            wb.HostObject = host;
            wb.NavigateTo(url);

            return window;
        }

        /// <summary>
        /// Launches WebView2 browser in the window or in embeded mode.
        /// </summary>
        /// <param name="url">Uri to navigate to.</param>
        /// <param name="title">Title of the WebView2 browser windows.</param>
        /// <param name="host">If set, the WebView2 host object to be passed to the page.</param>
        /// <param name="id">The id of the smart window.</param>
        /// <param name="modal">Specifies if window is launched as modal or not.</param>
        /// <returns>True if WebView2 is launched successfully, false otherwise.</returns>
        public bool LaunchWebView2Browser(Uri url, string title, WebView2HostObject host, string id, bool modal = false)
        {
            // Marshals to the UI thread because WPF windows and WebView2 controls must be created
            // there. Invoke blocks, so a modal dialog holds this call until it closes. The method
            // always returns true, and exceptions propagate instead of producing false.
            Application.Current.Dispatcher.Invoke(delegate
            {
                if (Settings.Default.EmbedBrowser)
                {
                    CreateWebView2BrowserControlEmbedded(url, host);
                }
                else
                {
                    CreateWebView2BrowserControlInWindow(url, title, host, id, modal);
                }
            });

            return true;
        }

        /// <summary>
        /// Sets the window mode to no close or close.
        /// </summary>
        /// <param name="noClose">True if window will be in no close mode, false otherwise.</param>
        public override void SetNoClose(bool noClose)
        {
            base.SetNoClose(noClose);
            var smartBrowser = this.GetSmartWebView2Browser();
            if (smartBrowser != null)
            {
                // The close button is hidden whenever no-close mode is on. When no smart browser
                // is found, only the base state changes.
                smartBrowser.CloseVisibility = noClose ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets system DPI scale for each Windows display configuration.
        /// </summary>
        /// <returns>The system DPI scale.</returns>
        private double GetSystemDpiScale()
        {
            // A Graphics object for the zero handle reads the screen DPI. 96 DPI is 100% scaling,
            // so 120 DPI gives 1.25.
            using (var gfx = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                double dpiX = gfx.DpiX;
                return dpiX / 96.0;
            }
        }

        /// <summary>
        /// Creates smart browser control in embedded mode and launches it.
        /// </summary>
        /// <param name="url">URL for WebView2 browser.</param>
        /// <param name="host">If set, the WebView2 host object to be passed to the page.</param>
        private void CreateWebView2BrowserControlEmbedded(Uri url, WebView2HostObject host)
        {
            var wb = this.CreateWebView2BrowserControl(
                true,
                (string _) => { },
                () =>
                {
                    // The exit handler hides the left panel and clears its content so the browser
                    // control is dropped.
                    UIHelper.Instance.HidePanel(UIHelper.Instance.CurrentTEControl.SmartpointUserControl, Panels.Left);
                    UIHelper.Instance.CurrentSmartpointUserControl.LeftPanel.Content = null;
                });

            wb.HostObject = host;
            wb.NavigateTo(url);

            UIHelper.Instance.CurrentSmartpointUserControl.LeftPanel.Content = wb;
            UIHelper.Instance.ShowPanel(UIHelper.Instance.CurrentTEControl.SmartpointUserControl, Panels.Left);

            // Closes the non-embedded search window after the panel is shown.
            SearchHelper.CloseSearchWindow(embedded: false);
        }

        /// <summary>
        /// Creates smart browser control in dedicated window and launches it.
        /// </summary>
        /// <param name="url">URL for WebView2 browser.</param>
        /// <param name="title">Title of the window.</param>
        /// <param name="host">If set, the WebView2 host object to be passed to the page.</param>
        /// <param name="id">The id of the smart window.</param>
        /// <param name="modal">Specifies if window is launched as modal or not.</param>
        private void CreateWebView2BrowserControlInWindow(Uri url, string title, WebView2HostObject host, string id, bool modal)
        {
            // The address and exit handlers are no-ops, so closing the window is the only thing
            // that ends this browser.
            var window = CreateWebView2Browser(
                url,
                title,
                host,
                (_) => { },
                () => { },
                id,
                modal);

            if (modal)
            {
                window.ShowDialog();
            }
            else
            {
                window.Show();
            }
        }
    }
}
