/*
 * Extends IUIHelperWrapper with WebView2 browser creation. A control or a full window can be built
 * with address-change and close callbacks, or launched by URL, title, host object and id. It can
 * also return the host window and the browser context, and the modal flag defaults to false
 * wherever it appears.
 */
using System;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.HybridCommonModule.Controls;
using Fenvato.Smartpoint.HybridCommonModule.Models;

namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    public interface IWebViewUIHelper : IUIHelperWrapper
    {
        SmartWebView2BrowserControl CreateWebView2BrowserControl(
            bool runningInEmbedMode,
            Action<string> onAddressChange,
            Action onCloseAndExit,
            bool modal = false
        );

        ISmartpointWindow GetWebView2HostWindow();

        WebViewBrowserContext GetWebViewBrowserContext();

        ISmartpointWindow CreateWebView2Browser(
            Uri url,
            string title,
            WebView2HostObject host,
            Action<string> onAddressChange,
            Action onCloseExit,
            string id,
            bool modal = false
        );

        bool LaunchWebView2Browser(Uri url, string title, WebView2HostObject host, string id, bool modal = false);
    }
}
