// The members of the WebView2 browser control that its other file calls and does not hold: the
// status text it hands to the window it is shown in, and whether the WebView2 environment has
// been created (WebViewBrowserInitializer sets Environment once the runtime has started).
namespace Fenvato.Smartpoint.HybridCommonModule.Controls
{
    using Fenvato.Smartpoint.Common;

    public partial class SmartWebView2BrowserControl
    {
        public static bool IsBrowserEnvironmentAvailable => Environment != null;

        private void SetNewStatusBar(string text)
        {
            if (ParentWindow is ISmartBrowserWindow browserWindow)
            {
                browserWindow.ShowStatusText(text);
            }
            else if (ParentWindow is ISmartTerminalWindow terminalWindow)
            {
                terminalWindow.ShowStatusText(text);
            }
        }
    }
}
