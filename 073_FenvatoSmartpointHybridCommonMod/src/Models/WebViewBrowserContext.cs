/*
 * Groups the host window, the Smartpoint WebView2 control and the underlying WebView2 browser of
 * one hybrid page into a single object. The three references sit in private properties and are set
 * once, through Create, which forwards them unchanged to the private constructor with no null
 * check.
 */
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.HybridCommonModule.Controls;

using Microsoft.Web.WebView2.Wpf;

namespace Fenvato.Smartpoint.HybridCommonModule.Models {
    public class WebViewBrowserContext {
        private ISmartpointWindow WebView2HostWindow { get; set; }
        private SmartWebView2BrowserControl SmartWebView2Browser { get; set; }
        private WebView2 WebView2Browser { get; set; }

        private WebViewBrowserContext(
            ISmartpointWindow webView2HostWindow,
            SmartWebView2BrowserControl smartWebView2Browser,
            WebView2 webView2Browser) {
            WebView2HostWindow = webView2HostWindow;
            SmartWebView2Browser = smartWebView2Browser;
            WebView2Browser = webView2Browser;
        }

        public static WebViewBrowserContext Create(
            ISmartpointWindow webView2HostWindow,
            SmartWebView2BrowserControl smartWebView2Browser,
            WebView2 webView2Browser) =>
            new WebViewBrowserContext(webView2HostWindow, smartWebView2Browser, webView2Browser);
    }
}
