/*
 * Declares asynchronous processing of an array of WebView plugin models, returning a Task.
 */
using System.Threading.Tasks;
using Fenvato.Smartpoint.HybridCommonModule.Models;

namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    public interface IWebViewPluginProcessor
    {
        Task Process(WebViewPluginModel[] webViewPlugins);
    }
}
