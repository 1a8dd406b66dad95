// An object handed to the page of a WebView2 browser control: the page reaches it under Name
// (window.chrome.webview.hostObjects.<Name>) once a navigation has completed.
namespace Fenvato.Smartpoint.HybridCommonModule.Controls
{
    public class WebView2HostObject
    {
        public string Name { get; set; }

        public object Object { get; set; }
    }
}
