/*
 * Declares one call that returns an array of WebView plugin models.
 */
using Fenvato.Smartpoint.HybridCommonModule.Models;

namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    public interface IWebViewPluginMetadataRetriever
    {
        WebViewPluginModel[] TryRetrive();
    }
}
