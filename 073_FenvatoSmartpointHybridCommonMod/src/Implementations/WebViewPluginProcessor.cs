/*
 * Downloads and unpacks a batch of WebView plugins while reporting progress through the
 * notification object. Process checks the input and the remote desktop setup. InternalProcess then
 * retrieves every plugin concurrently and extracts the successful downloads one after another.
 * Each step wraps its outcome in OperationResult, so a failing plugin is logged and carried as an
 * error instead of stopping the others. The cleaned flag is shared across one Process call and
 * limits deletion of an old unzip folder to a single plugin.
 */
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Fenvato.Smartpoint.Container;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Extensions;
using Fenvato.Smartpoint.HybridCommonModule.Implementations.WebView.Download;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.HybridCommonModule.Models;
using Fenvato.Smartpoint.HybridCommonModule.Properties;

namespace Fenvato.Smartpoint.HybridCommonModule.Implementations
{
   public class WebViewPluginProcessor : IWebViewPluginProcessor
   {
      private readonly IWebViewPluginRetriever retriever;
      private readonly IWebViewDownloadProgressNotification notification;
      private readonly Logger logger = Logger.Create(nameof(WebViewPluginProcessor));
      /// <summary>
      /// Reset at the start of every Process call, and set by CleanOldWebView once its deletion
      /// step has run.
      /// </summary>
      private bool cleaned;

      /// <param name="webViewPluginRetriever">Webview plugin downloader.</param>
      internal WebViewPluginProcessor(IWebViewPluginRetriever webViewPluginRetriever, IWebViewDownloadProgressNotification notification)
      {
         this.retriever = webViewPluginRetriever;         
         this.notification = notification;
      }

      public async Task Process(WebViewPluginModel[] wvps)
      {
         // Reset before the early returns, so a previous batch's state never carries over.
         cleaned = false;
         if (wvps == null || !wvps.Any()) 
            return;

         // In a remote desktop session the FENVATO_WEBVIEW2_FOLDER_LOCATION variable must be set.
         // Without it the agent gets a help message, nothing is downloaded and DownloadStarted is
         // never raised.
         if (EnvironmentHelper.IsRemoteDesktopSession())
         {
            string pathFromEnv = System.Environment.GetEnvironmentVariable("FENVATO_WEBVIEW2_FOLDER_LOCATION");
            if (string.IsNullOrEmpty(pathFromEnv)) 
            {
               AgentNotification.Notify(Resource.Webview2DownloadAdminHelp);
               return;
            }
         }

         await InternalProcess(wvps);
      }

      private async Task InternalProcess(WebViewPluginModel[] wvps)
      {
         var sw = Stopwatch.StartNew();
         notification.DownloadStarted();

         var retrieveResults = await TryRetrieveAll(wvps);
         var extractResult = TryExtractZipAll(retrieveResults);

         sw.Stop();
         logger.LogInfo($"(TimeTakenToRetrieveAndExtract={sw.ElapsedMilliseconds.FormatTime()})");
         // The completion flag is true only if every plugin ended in a successful extraction, and
         // a failed retrieval counts as a failed extraction.
         notification.DownloadCompleted(extractResult.IsSuccess == true);
      }

      private async Task<OperationResult<WebViewPluginRetrieveResult>[]> TryRetrieveAll(WebViewPluginModel[] wvps)
      {
         var sw = Stopwatch.StartNew();
         // All retrievals start at once and run concurrently; WhenAll returns results in input
         // order, and TryToRetrieve catches its own exceptions and turns them into error results.
         var retrieveTasks = wvps.Select(TryToRetrieve).ToArray();
         var retrieveTaskResults = await Task.WhenAll(retrieveTasks);
         sw.Stop();
         logger.LogInfo($"(TimeTakenToRetrieveAll={sw.ElapsedMilliseconds.FormatTime()})");

         return retrieveTaskResults.ToArray();
      }

      private async Task<OperationResult<WebViewPluginRetrieveResult>> TryToRetrieve(WebViewPluginModel wvp)
      {
         try
         {
            var sw = Stopwatch.StartNew();
            var retrieveResult = await TryRetrieve(wvp);
            // Cleanup runs right after this plugin's download and before its extraction, which
            // only starts once all downloads have finished.
            CleanOldWebView(retrieveResult, wvp);
            var result = WebViewPluginRetrieveResult.Of(retrieveResult, wvp);
            sw.Stop();
            logger.LogInfo($"(TimeTakenToRetrieve={sw.ElapsedMilliseconds.FormatTime()})");
            return OperationResult<WebViewPluginRetrieveResult>.Success(result);
         }
         catch (System.Exception ex)
         {
            logger.LogError(ex, $"An exception occurred while retrieving web plugin {wvp.PluginName}: {ex.Message}");
            return OperationResult<WebViewPluginRetrieveResult>.Error("WebPluginProcessingError", ex.Message);
         }
      }

      private async Task<OperationResult<string>> TryRetrieve(WebViewPluginModel wvp)
      {
         var result = await retriever.TryRetrieve(wvp.Endpoint, wvp.PluginVersion);
         return result;
      }

      private OperationResult<string> TryExtractZipAll(OperationResult<WebViewPluginRetrieveResult>[] retrieveResults)
      {
         var sw = Stopwatch.StartNew();
         // Extraction is sequential, in the same order as the retrieve results.
         var extractResults = retrieveResults.Select(TryExtractZip).ToArray();
         sw.Stop();
         logger.LogInfo($"(TimeTakenToExtractAll={sw.ElapsedMilliseconds.FormatTime()})");
         return extractResults.Any(extractResult => extractResult.IsSuccess == false)
            ? OperationResult<string>.Error("WebPluginProcessingError", "An error occurred while extracting web plugin")
            : OperationResult<string>.Success("All web plugins extracted successfully");
      }

      private OperationResult<string> TryExtractZip(OperationResult<WebViewPluginRetrieveResult> retrieveResult)
      {
         // A failed retrieval passes its error code and message straight through without touching
         // the file system.
         if (retrieveResult.IsSuccess == false)
            return OperationResult<string>.Error(retrieveResult.ErrorCode, retrieveResult.ErrorMessage);

         try
         {
            var sw = Stopwatch.StartNew();
            var result = TryExtractZip(retrieveResult.Content.RetrieveResult, retrieveResult.Content.WebViewPluginModel);
            sw.Stop();
            logger.LogInfo($"(TimeTakenToExtract={sw.ElapsedMilliseconds.FormatTime()})");
            return result;
         }
         catch (System.Exception ex)
         {
            logger.LogError(ex, $"An exception occurred while extracting web plugin {retrieveResult.Content.WebViewPluginModel.PluginName}: {ex.Message}");
            return OperationResult<string>.Error("WebPluginProcessingError", ex.Message);
         }
      }

      private OperationResult<string> TryExtractZip(OperationResult<string> result, WebViewPluginModel wvp)
      {
         if (result.IsSuccess == false)
            return OperationResult<string>.Error(result.ErrorCode, result.ErrorMessage);
         
         try
         {
            // The retriever's content string is given to CachedFile to open a read stream, which
            // is disposed once extraction ends.
            using (var stream = CachedFile.GetReadOnlyCached(result.Content))
            {
               ExtractZip(stream, wvp);
               // On success the content is the unzip folder path.
               return OperationResult<string>.Success(wvp.UnzipLocation);
            }
         }
         catch (System.Exception ex)
         {
            logger.LogError(ex, $"An exception occurred while extracting web plugin: {ex.Message}");
            // Errors here get the code ZipExtractionError, which differs from the
            // WebPluginProcessingError code used for retrieval and other unexpected failures.
            return OperationResult<string>.Error("ZipExtractionError", ex.Message);
         }
      }

      private void ExtractZip(Stream content, WebViewPluginModel wvp)
      {
         using (ZipArchive archive = new ZipArchive(content))
         {
            var sw = Stopwatch.StartNew();
            if (!Directory.Exists(wvp.UnzipLocation))
            {
               logger.LogInfo($"Creating directory to unzip {wvp.UnzipLocation}");
               Directory.CreateDirectory(wvp.UnzipLocation);
            }
            else
            {
               logger.LogInfo($"Directory to unzip {wvp.UnzipLocation} already exists");
            }

            // The two-argument ExtractToDirectory does not overwrite files. An existing file with
            // the same name as an archive entry makes it throw, and the extraction fails.
            archive.ExtractToDirectory(wvp.UnzipLocation);
            sw.Stop();
            logger.LogInfo($"(TimeTakenToExtract={sw.ElapsedMilliseconds.FormatTime()}, Extracted={wvp.UnzipLocation})");
         }
      }

      private void CleanOldWebView(OperationResult<string> retrieveResult, WebViewPluginModel wvp)
      {
         if (retrieveResult.IsSuccess == false)
            return;

         // Runtime plugins and failed downloads never delete anything. Of the rest, only the first
         // to reach this point in a batch clears its UnzipLocation recursively, because cleaned
         // stays true afterwards.
         if (wvp.IsRuntime)
            return;

         if (cleaned)
            return;

         if (Directory.Exists(wvp.UnzipLocation))
         {
            logger.LogInfo($"Deleting old web plugin from {wvp.UnzipLocation}");
            Directory.Delete(wvp.UnzipLocation, true);
         }
         cleaned = true;
      }

      /// <summary>
      /// Wires in the default retriever and a message box notification built from the given config.
      /// </summary>
      internal static WebViewPluginProcessor Create(HybridPluginConfig hybridPluginConfig) => new WebViewPluginProcessor(new WebViewPluginRetriever(), new MessageBoxWebViewDownloadProgressNotification(hybridPluginConfig));
   }
}
