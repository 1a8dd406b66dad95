/*
 * Opens web content in a WebView2 browser, either embedded in the left panel or in its own window,
 * on top of BrowserHelperWrapper. Open can first defer to an already open hybrid window. It then
 * asks the initializer whether WebView2 is ready. If it is, InternalOpen either updates an
 * existing browser or launches a new one through LaunchWebBrowser, TryLaunchWebBrowser and
 * LaunchWebView, which builds the control on the UI dispatcher. A failure at initialization or at
 * launch goes to the overridable OnWebViewFailure. LaunchWebBrowser sets UrlValue, HideWindow and
 * NoCloseWindow, and the window creation and key handler read them later.
 */
using Microsoft.Web.WebView2.Wpf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Search.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Controls;
using Fenvato.Smartpoint.HybridCommonModule.Enums;
using Fenvato.Smartpoint.HybridCommonModule.Implementations.WebView;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.HybridCommonModule.Models;
using Fenvato.Smartpoint.HybridCommonModule.Properties;
using Fenvato.Smartpoint.HybridCommonModule.Wrappers;

namespace Fenvato.Smartpoint.HybridCommonModule.Implementations;

public class WebViewBrowserHelperWrapper : BrowserHelperWrapper
{
    #region Fields - Instance

    /// <summary>
    /// Queried on every Open. Its result is cached process-wide after the first initialization, so
    /// a failed initialization keeps failing for later opens.
    /// </summary>
    private readonly IWebViewBrowserInitializer wvbInitializer;
    private Action<string> appInsight;
    /// <summary>
    /// Bound to this window id and the WebView telemetry category. It records launch failures in
    /// LaunchWebBrowser.
    /// </summary>
    private Action<string, string> appErrorInsight;
    /// <summary>
    /// Static, so it records whether any instance in the process has already run an adjustment,
    /// not just this one.
    /// </summary>
    private static bool adjusted = false;
    private readonly Logger logger = Logger.Create("WebViewBrowserHelperWrapper");

    #endregion Fields - Instance

    #region Properties

    /// <summary>
    /// Also handed to the base class, so both layers work with the same UI helper.
    /// </summary>
    public IWebViewUIHelper uiCommonWrapper { get; }

    #endregion Properties

    #region Constructors

    public WebViewBrowserHelperWrapper(IInfoHelperWrapper infoHelperWrapper,
        IPnrHelperWrapper pnrHelperWrapper,
        IWebViewUIHelper uiCommonWrapper,
        IWebViewBrowserInitializer wvbInitializer,
        string windowId)
        : base(infoHelperWrapper, pnrHelperWrapper, uiCommonWrapper, windowId)
    {
        this.wvbInitializer = wvbInitializer;
        this.uiCommonWrapper = uiCommonWrapper;
        appInsight = ApplicationsInsightsTraceListenerWrapper.MakeTraceInfo(windowId, NonLocalizableTelemetryResources.WebViewHybridCommonModuleTelemetryCategory);
        appErrorInsight = ApplicationsInsightsTraceListenerWrapper.MakeTraceError(windowId, NonLocalizableTelemetryResources.WebViewHybridCommonModuleTelemetryCategory);
    }

    #endregion Constructors

    #region Public Methods

    public override void Open(HybridCommonModel parameters, string endpointName = "", Dictionary<string, object> additionalParameters = null, object browserCallbackobj = null, int windowWidth = 0, int windowHeight = 0, int browserWidth = 0)
    {
        // Null parameters, or CheckEnvironment not set to true, skip this check. When
        // NotifyHybridWindowOpen returns true, Open stops before initializing or launching
        // anything.
        if (parameters?.CheckEnvironment == true)
        {
            if (NotifyHybridWindowOpen()) { return; }
        }

        var webViewResult = wvbInitializer.TryInitialize();
        if (webViewResult.IsSuccess == true)
        {
            InternalOpen(parameters, endpointName, additionalParameters, browserCallbackobj, windowWidth, windowHeight, browserWidth);
        }
        else
        {
            OnWebViewFailure(parameters, endpointName, additionalParameters, browserCallbackobj, windowWidth, windowHeight, browserWidth);
        }
    }

    #endregion Public Methods

    #region Testable

    private void InternalOpen(HybridCommonModel parameters,
        string endpointName,
        Dictionary<string, object> additionalParameters,
        object browserCallbackobj,
        int windowWidth = 0,
        int windowHeight = 0,
        int browserWidth = 0)
    {
        // A new browser is launched when none exists yet or when parameters is null. With null
        // parameters a new browser is launched even if one already exists.
        var browser = uiCommonWrapper.GetWebView2Browser();

        if (browser == null || parameters == null)
        {
            LaunchWebBrowser(parameters, endpointName, additionalParameters, browserCallbackobj, windowWidth, windowHeight, browserWidth);
            return;
        }

        logger.LogInfo("Browser already opened, update connection");

        // A modal request while a browser already exists does nothing. A non-modal one reuses the
        // browser: it updates the connection, signals the caller, then brings the window up.
        if (!parameters.IsModal)
        {
            UpdateConnection(parameters);
            InvokeReadySignal(browserCallbackobj);
            uiCommonWrapper.ShowBrowserWindow();
        }
    }

    /// <summary>
    /// Shows a message box by default. Subclasses can override it, and it runs for both
    /// initialization and launch failures.
    /// </summary>
    protected virtual void OnWebViewFailure(HybridCommonModel parameters, string endpointName, Dictionary<string, object> additionalParameters, object browserCallbackobj, int windowWidth = 0, int windowHeight = 0, int browserWidth = 0)
    {
        UIHelper.Instance.ShowMessageBox(Resource.WebView_Not_Initialized_Message, MessageBoxImage.Exclamation);
    }

    protected override void AdjustBrowserWindow(HybridCommonModel newParameters, ISmartpointWindow browserWindow)
    {
        // Once set, later calls are skipped only when they do not request a full-screen change.
        if (adjusted && newParameters.IsFullScreenParamPresent != true)
        {
            return;
        }

        // Resizing needs a window, a full-screen value in the request that differs from
        // PreviousFullScreen, and a window that cannot run in embed mode.
        if (browserWindow is not null && newParameters.IsFullScreenParamPresent == true && PreviousFullScreen != newParameters.FullScreen)
        {
            if (Common.HybridWindowSetting.CanRunInEmbedMode(browserWindow.SmartWindowID) == false)
            {
                TryAdjustBrowserWindow(newParameters, browserWindow);
            }
        }

        // Set even when no resize happened, so from here on every instance in the process skips
        // requests that carry no full-screen value.
        adjusted = true;
    }

    private void TryAdjustBrowserWindow(HybridCommonModel newParameters, ISmartpointWindow browserWindow)
    {
        try
        {
            // Any exception in this block, including one from this cast or from int.Parse, is
            // caught and logged. The sizes already set stay in place.
            var webView = (GetUIHelperWrapper().GetSmartChromiumWebBrowser() as WpfWebBrowserAdapter).Browser;

            double newWidth;
            // Full screen uses the expanded width, otherwise the normal width, plus the parsed
            // adjustment. For example, a _browserWidth of 800 and an adjustment of 16 give 816 for
            // Width and MinWidth of the web view and of the window.
            if (newParameters.FullScreen)
            {
                if (webView is not null)
                {
                    webView.MinWidth = webView.Width = newWidth = _browserWidthExpanded + int.Parse(UnlocalizableResources.BrowserControlWidthAdjustment);
                }
                browserWindow.MinWidth = browserWindow.Width = newWidth = _browserWidthExpanded + int.Parse(UnlocalizableResources.BrowserControlWidthAdjustment);
            }
            else
            {
                if (webView is not null)
                {
                    webView.MinWidth = webView.Width = newWidth = _browserWidth + int.Parse(UnlocalizableResources.BrowserControlWidthAdjustment);
                }
                browserWindow.MinWidth = browserWindow.Width = newWidth = _browserWidth + int.Parse(UnlocalizableResources.BrowserControlWidthAdjustment);
            }

            // Lets the window grow to its content width.
            browserWindow.SizeToContent = SizeToContent.Width;
            // The handler is removed before it is added, so repeated adjustments never attach it
            // twice.
            browserWindow.SizeChanged -= BrowserWindow_SizeChanged;
            browserWindow.SizeChanged += BrowserWindow_SizeChanged;
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Failed to adjust browser window");
        }
    }

    private void LaunchWebBrowser(HybridCommonModel parameters,
        string endpointName,
        Dictionary<string, object> additionalParameters,
        object browserCallbackobj,
        int windowWidth = 0,
        int windowHeight = 0,
        int browserWidth = 0)
    {
        // A modal request uses endpointName as the URL directly; other requests build the URL
        // through GetUrl. All three flags fall back to false or the built URL when parameters is
        // null.
        UrlValue = parameters != null && parameters.IsModal ? endpointName : GetUrl(parameters, endpointName);
        HideWindow = parameters != null && parameters.HideWindow;
        NoCloseWindow = parameters != null && parameters.NoCloseWindow;

        // Extra parameters are added to UrlValue before the launch below reads it.
        UpdateUrlWithAdditionalParameters(additionalParameters);
        UpdateDimensions(windowWidth, windowHeight, browserWidth);

        // Receives the final UrlValue, including any additional parameters.
        var result = TryLaunchWebBrowser(UrlValue, browserCallbackobj, parameters is not null && parameters.IsModal);
        if (result.IsSuccess == true)
        {
            logger.LogInfo("Browser launched successfully");
        }
        else
        {
            logger.LogInfo($"Browser launch failed: {result.ErrorMessage}");
            // Logs the failure, reports it to telemetry, then hands the same arguments to
            // OnWebViewFailure.
            appErrorInsight.Invoke(NonLocalizableTelemetryResources.WebViewBrowserLaunchFailed, result?.ErrorMessage ?? string.Empty);
            OnWebViewFailure(parameters, endpointName, additionalParameters, browserCallbackobj, windowWidth, windowHeight, browserWidth);
        }
    }

    /// <summary>
    /// Stores the sizes in base class fields and lets the base class derive the window size values
    /// from them.
    /// </summary>
    private void UpdateDimensions(int windowWidth, int windowHeight, int browserWidth)
    {
        _windowHeight = windowHeight;
        __windowWidth = windowWidth;
        _browserWindowWidth = browserWidth;
        AssignWindowSizeParameters();
    }

    /// <summary>
    /// Turns any exception from LaunchWebView into an error result with the code
    /// WEBVIEW_LAUNCH_FAIL, so LaunchWebBrowser handles every failure along one path.
    /// Dispatcher.Invoke rethrows exceptions from the UI thread, so they land here as well.
    /// </summary>
    private OperationResult<string> TryLaunchWebBrowser(string url, object browserCallbackobj, bool isModal)
    {
        logger.LogInfo("Webview2 initialized, trying to launch");

        try
        {
            LaunchWebView(url, browserCallbackobj, isModal);
            return OperationResult<string>.Success(url);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, $"Failed to launch webview browser: {ex.Message}");
            return OperationResult<string>.Error("WEBVIEW_LAUNCH_FAIL", ex.Message);
        }
    }

    private void LaunchWebView(string url, object browserCallbackobj, bool isModal)
    {
        // Runs synchronously on the UI thread, because WPF controls and windows must be created
        // there.
        Application.Current.Dispatcher.Invoke(() =>
        {
            var owner = uiCommonWrapper.GetCurrentSmartTerminalOwnerWindow();

            // Exposes the caller's callback object to the page under the name callbackobj.
            var hostObject = new WebView2HostObject { Name = "callbackobj", Object = browserCallbackobj };

            // The EmbedBrowser setting decides between the left panel and a separate window.
            if (Settings.Default.EmbedBrowser)
            {
                CreateBrowserControlEmbedded(url, hostObject);
            }
            else
            {
                CreateBrowserControlInWindow(url, isModal, owner, hostObject);
            }
        });
    }

    private void CreateBrowserControlEmbedded(string url, WebView2HostObject hostObject)
    {
        var browserControl = uiCommonWrapper.CreateWebView2BrowserControl(true, ManageAddressChanges, ClearCacheAndClose, false);

        browserControl.HostObject = hostObject;
        browserControl.NavigateTo(url);

        // Places the browser in the left panel, shows that panel, then closes the search window.
        UIHelper.Instance.CurrentSmartpointUserControl.LeftPanel.Content = browserControl;
        UIHelper.Instance.ShowPanel(UIHelper.Instance.CurrentTEControl.SmartpointUserControl, Panels.Left);

        SearchHelper.CloseSearchWindow(false);
    }

    private void CreateBrowserControlInWindow(string url, bool isModal, Window owner, WebView2HostObject hostObject)
    {
        // Set on the UI helper before the window is created, and again on the window itself below.
        uiCommonWrapper.SetNoClose(NoCloseWindow);

        var browserWindow = uiCommonWrapper.CreateWebView2Browser(new Uri(url), Settings.Default.BrowserTitle, hostObject, ManageAddressChanges, ClearCacheAndClose, WindowId, isModal);

        browserWindow.Owner = owner;
        browserWindow.NoClose = NoCloseWindow;
        browserWindow.Owner.LocationChanged += OwnerLocationChanged;
        // A page marked expired closes without the base closing logic. A collapsed close button
        // cancels the close. Anything else goes to BrowserWindowClosing.
        browserWindow.Closing += (sender, e) =>
        {
            var smartBrowser = uiCommonWrapper.GetSmartWebView2Browser();

            if (smartBrowser is not null && smartBrowser.IsPageExpired)
            {
                // Allow closing when page is expired
            }
            else if (smartBrowser is not null && smartBrowser.CloseVisibility == Visibility.Collapsed)
            {
                e.Cancel = true;
            }
            else BrowserWindowClosing(sender, e);
        };
        // Manual placement lets SetWindowSize decide where the window appears.
        browserWindow.WindowStartupLocation = WindowStartupLocation.Manual;

        SetWindowSize(browserWindow, url, isModal);

        browserWindow.KeyDown += BrowserWindowKeyDown;

        // With HideWindow set, the window is created and wired up but never shown.
        if (HideWindow == false)
        {
            if (isModal)
            {
                // ShowDialog blocks until the window closes, so a modal launch reports success
                // only after the dialog ends.
                browserWindow.ShowDialog();
            }
            else
            {
                browserWindow.Show();
            }
        }
    }

    private void BrowserWindow_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        var uiHelperWrapper = GetUIHelperWrapper();
        // Finds the web view and the window through the UI helper rather than the event sender.
        var webView = (uiHelperWrapper.GetSmartChromiumWebBrowser() as WpfWebBrowserAdapter).Browser;
        var browserWindow = uiHelperWrapper.GetSmartBrowserWindow();

        if (webView is not null)
        {
            // Keeps the web view width at the window width plus the parsed adjustment whenever the
            // window is resized.
            webView.Width = browserWindow.Width + int.Parse(UnlocalizableResources.BrowserControlWidthAdjustment);
        }
    }

    private void BrowserWindowKeyDown(object sender, KeyEventArgs e)
    {
        // With Alt held, WPF reports Key.System and puts the real key in SystemKey.
        Key key = (e.Key != Key.System) ? e.Key : e.SystemKey;

        // F2 opens the current URL outside the app, but only when the EnvStatus or UatStatus
        // setting is on.
        if (key == Key.F2 && (Settings.Default.EnvStatus || Settings.Default.UatStatus))
        {
            Process.Start(UrlValue.ToString());
        }
    }

    /// <summary>
    /// Clears all profile data, not just cookies, then forces the window closed and exits.
    /// </summary>
    private void ClearCacheAndClose()
    {
        ClearBrowserCache(Microsoft.Web.WebView2.Core.CoreWebView2BrowsingDataKinds.AllProfile);

        SetForceCloseBrowserWindow();
        CloseAndExit();
    }

    /// <summary>
    /// Only cookies are cleared here, unlike the full clear done on close.
    /// </summary>
    public override void ClearCache()
    {
        ClearBrowserCache(Microsoft.Web.WebView2.Core.CoreWebView2BrowsingDataKinds.Cookies);
    }

    /// <summary>
    /// As an async void method, it returns to its caller at the first await, so ClearCacheAndClose
    /// goes on to close while the clear is still running. Exceptions from the clear do not reach
    /// the caller.
    /// </summary>
    private async void ClearBrowserCache(Microsoft.Web.WebView2.Core.CoreWebView2BrowsingDataKinds dataKinds)
    {
        var browser = uiCommonWrapper.GetWebView2Browser();

        // Without a browser, core or profile, it returns before removing the cached email entry.
        if (browser is null || browser.CoreWebView2 is null || browser?.CoreWebView2?.Profile is null)
        {
            return;
        }

        CoreHelper.Instance.RemoveGeneralStorageFor("CachedEmailRetriever");

        await browser?.CoreWebView2?.Profile?.ClearBrowsingDataAsync(dataKinds);
    }

    #endregion Testable

    #region Method - Static - Public

    /// <summary>
    /// The id names both the UI helper and the window. The browser title is set only when it is
    /// non-empty.
    /// </summary>
    public static IBrowserHelperWrapper Create(string id = "FenvatoFlightSearch", string browserTitle = "")
    {
        var infoHelperWrapper = new InfoHelperWrapper();
        var pnrHelperWrapper = new PnrHelperWrapper();

        if (!string.IsNullOrEmpty(browserTitle))
        {
            infoHelperWrapper.SetBrowserTitle(browserTitle);
        }

        return new WebViewBrowserHelperWrapper(infoHelperWrapper, pnrHelperWrapper, new WebViewUIHelper(id), new WebViewBrowserInitializer(), id);
    }

    /// <summary>
    /// Hands the title mode to the UI helper and sets no explicit title.
    /// </summary>
    public static IBrowserHelperWrapper Create(BrowserTitleMode browserTitleMode, string id = "FenvatoFlightSearch")
    {
        var infoHelperWrapper = new InfoHelperWrapper();
        var pnrHelperWrapper = new PnrHelperWrapper();

        return new WebViewBrowserHelperWrapper(infoHelperWrapper, pnrHelperWrapper, new WebViewUIHelper(id, browserTitleMode), new WebViewBrowserInitializer(), id);
    }

    public static IBrowserHelperWrapper Create()
    {
        return new WebViewBrowserHelperWrapper(new InfoHelperWrapper(), new PnrHelperWrapper(),
            new WebViewUIHelper("FenvatoFlightSearch"), new WebViewBrowserInitializer(), "FenvatoFlightSearch");
    }

    #endregion Method - Static - Public
}
