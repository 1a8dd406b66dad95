/*
 * Downloads a resource through an HttpClient extension that fetches it in several chunks. It times
 * the download and logs the elapsed time with the endpoint. TryRetrieve passes endpoint and
 * version straight through and returns the extension's result unchanged.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Extensions;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.HybridCommonModule.Models;

namespace Fenvato.Smartpoint.HybridCommonModule.Implementations
{
    public class WebViewPluginRetriever : IWebViewPluginRetriever
    {
        private readonly Logger logger = Logger.Create(nameof(WebViewPluginRetriever));

        public async Task<OperationResult<string>> TryRetrieve(string endpoint, string version)
        {
            return await DownloadInMultipleChunks(endpoint, version);
        }

        private async Task<OperationResult<string>> DownloadInMultipleChunks(string endpoint, string version)
        {
            // Each call creates its own client and disposes it once the download and logging are
            // done.
            using (var httpClient = new HttpClient())
            {
                var sw = System.Diagnostics.Stopwatch.StartNew();
                var result = await httpClient.DownloadInMultipleChunks(endpoint, version);
                sw.Stop();

                // Logged whether the download succeeded or failed, since the result is not
                // inspected.
                logger.LogInfo($"(TimeTakenToDownload={sw.ElapsedMilliseconds.FormatTime()}, Endpoint={endpoint})");

                return result;
            }
        }
    }
}
