/*
 * Declares a small browser surface: the current address, loading a URL or HTML, running a script
 * method with arguments, opening dev tools, and an initialised flag.
 */
using Microsoft.Web.WebView2.Wpf;

namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    public interface IWpfWebBrowserAdapter
    {
        string Address { get; }

        void Load(string url);

        void ExecuteScriptAsync(string methodName, params object[] args);

        bool IsBrowserInitialized { get; }

        void ShowDevTools();

        void LoadHtml(string html, string url);
    }
}
