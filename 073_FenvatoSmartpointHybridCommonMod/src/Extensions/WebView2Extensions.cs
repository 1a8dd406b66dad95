using System.Threading.Tasks;
using Newtonsoft.Json;
using Fenvato.Smartpoint.HybridCommonModule.Controls;

namespace Fenvato.Smartpoint.HybridCommonModule.Extensions
{
    /// <summary>
    /// Provides endpoint extensions for the <see cref="SmartWebView2BrowserControl"/> object.
    /// </summary>
    public static class WebView2Extensions
    {
        /// <summary>
        /// Execute a script function with parameters.
        /// </summary>
        /// <param name="webView2"></param>
        /// <param name="functionName"></param>
        /// <param name="parameters"></param>
        /// <returns>The js function result.</returns>
        public static async Task<string> ExecuteScriptFunctionAsync(this SmartWebView2BrowserControl webView2, string functionName, params object[] parameters)
        {
            // Each argument is serialized as JSON, so strings arrive quoted and escaped. Example:
            // ("f", 1, "a") becomes f(1, "a");
            string script = functionName + "(";
            for (int i = 0; i < parameters.Length; i++)
            {
                script += JsonConvert.SerializeObject(parameters[i]);
                if (i < parameters.Length - 1)
                {
#pragma warning disable CA1305 // Specify IFormatProvider
                    script += ", ";
#pragma warning restore CA1305 // Specify IFormatProvider
                }
            }
            script += ");";

            // The result is whatever ExecuteScriptAsync returns for the call, without further
            // decoding here.
            return await webView2.ExecuteScriptAsync(script);
        }
    }
}
