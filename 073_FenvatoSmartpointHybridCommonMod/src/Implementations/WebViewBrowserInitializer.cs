/*
 * Creates the shared WebView2 environment once per process and caches the outcome. The constructor
 * calls TryInitialize right away, and later calls return the stored result under a lock. The first
 * call checks a general-storage flag for an available browser environment. It then creates the
 * environment with a user data folder and extra browser arguments and assigns it to
 * SmartWebView2BrowserControl.Environment. Success and failure are both cached as an
 * OperationResult.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Controls;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.HybridCommonModule.Models;
using Fenvato.Smartpoint.HybridCommonModule.Properties;
using Fenvato.Smartpoint.HybridCommonModule.Wrappers;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData.HostAccess;

namespace Fenvato.Smartpoint.HybridCommonModule.Implementations
{
    public class WebViewBrowserInitializer : IWebViewBrowserInitializer
    {
        /// <summary>
        /// Extra Chromium arguments for the environment: GPU off, the SmartScreen feature off, and
        /// the last session restored.
        /// </summary>
        private const string WebViewAdditionalArguments = "--disable-gpu --disable-features=msSmartScreenProtection --restore-last-session";
        /// <summary>
        /// Compared by simple assembly name against the assemblies loaded in the current AppDomain.
        /// </summary>
        private static readonly string[] WebViewDependencies = ["Microsoft.Web.WebView2.Core", "Microsoft.Web.WebView2.Wpf"];
        /// <summary>
        /// Static, so every instance shares one result. An error result is cached too, so
        /// initialization is not retried in this process.
        /// </summary>
        private static OperationResult<string> initializationResult;
        private readonly Logger logger = Logger.Create(nameof(WebViewBrowserInitializer));
        readonly Action<string> appInsight = ApplicationsInsightsTraceListenerWrapper.MakeTraceInfo(string.Empty, NonLocalizableTelemetryResources.WebViewHybridCommonModuleTelemetryCategory);
        readonly Action<string, string> appErrorInsight = ApplicationsInsightsTraceListenerWrapper.MakeTraceError(string.Empty, NonLocalizableTelemetryResources.WebViewHybridCommonModuleTelemetryCategory);

        private object objLock = new object();

        public WebViewBrowserInitializer()
        {
            // Constructing an instance runs initialization, so the constructor blocks until the
            // environment is ready or has failed.
            TryInitialize();
        }

        #region Method - Public

        public OperationResult<string> TryInitialize()
        {
            lock (objLock)
            {
                if (initializationResult is not null)
                {
                    logger.LogInfo("WebView2  initialization result exists");
                    return initializationResult;
                }

                var initializationTask = TryInitializeWebView();
                // The environment is created on the UI thread and resumes there, so the wait keeps
                // that thread's messages going.
                initializationTask.WaitWithPumping();
                // Read only after the pumped wait has finished, so this does not block again.
                initializationResult = initializationTask.Result;
                return initializationResult;
            }
        }

        #endregion Method - Public

        #region Method - Private

        private async Task<OperationResult<string>> TryInitializeWebView()
        {
            string webviewLocation = null;
            logger.LogInfo($"Initializing WebView using Evergreen version");
            // Only the presence of the storage entry is checked, not its value. Without it, an
            // error is returned and no environment is created.
            if (!CheckBrowserEnvironmentAvailability())
            {
                appErrorInsight(NonLocalizableTelemetryResources.WebViewBrowserUnavailableIssueTelemetry, "Webview2 runtime missing");
                return OperationResult<string>.Error("WEBVIEW_INIT", "Error: Webview2 runtime missing");
            }

            try
            {
                // Any exception from environment creation becomes an INIT_ERROR result and is
                // reported to telemetry.
                return await InitializeWebView(webviewLocation);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, $"An error occurred : {ex.Message} ");
                appErrorInsight(NonLocalizableTelemetryResources.WebViewBrowserInitializationFailure, $"{ex.Message}");

                return OperationResult<string>.Error("INIT_ERROR", $"An error occurred : {ex.Message} ");
            }
        }

        private OperationResult<string> Validate(string browserExecutableFolder)
        {
            var missingDependencies = FindMissingDependencies();

            // Missing dependencies are reported before the folder is checked.
            if (missingDependencies?.Any() == true)
            {
                var item = string.Join(",", missingDependencies);

                logger.LogInfo($"Error: {item} web view dependencies missing");

                return OperationResult<string>.Error("WEBVIEW_INIT", $"Error: Found {item} missing");
            }
            else if (!Directory.Exists(browserExecutableFolder))
            {
                logger.LogInfo($"Error: Browser Executable folder is missing {browserExecutableFolder}");

                return OperationResult<string>.Error(NonLocalizableResources.WEBVIEW2_FOLDER_MISSING_MSG, $"Browser Executable folder {browserExecutableFolder} is missing");
            }

            logger.LogInfo($"Browser Executable folder is present {browserExecutableFolder}");
            return OperationResult<string>.Success(string.Empty);
        }

        private string[] FindMissingDependencies()
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            // For example, if only Microsoft.Web.WebView2.Core is loaded, this returns an array
            // holding just Microsoft.Web.WebView2.Wpf.
            return WebViewDependencies.Where(NotExistsIn(assemblies)).ToArray();
        }

        /// <summary>
        /// Returns a predicate that is true when no loaded assembly has exactly that name.
        /// </summary>
        private static Func<string, bool> NotExistsIn(Assembly[] assemblies) =>
            dependency => !assemblies.Any(assembly => assembly.GetName().Name == dependency);

        private async Task<OperationResult<string>> InitializeWebView(string browserExecutableFolder)
        {
            var options = new CoreWebView2EnvironmentOptions(additionalBrowserArguments: WebViewAdditionalArguments);
            var userDataFolder = PathLocation.EvergreenBrowserUserDataLocation;

            // A null folder makes CreateAsync use the installed evergreen runtime, whatever was
            // passed in.
            browserExecutableFolder = null;
            // Stored on a static property, so every browser control created afterwards uses this
            // environment.
            SmartWebView2BrowserControl.Environment = await CoreWebView2Environment.CreateAsync(browserExecutableFolder, userDataFolder, options);

            logger.LogInfo("WebView2 initialized successfully");
            return OperationResult<string>.Success("WebView2 Initialized");
        }

        private void TryDeleteFolder(string folder)
        {
            if (Directory.Exists(folder))
            {
                logger.LogInfo("Deleting " + folder + " folder");
                // Deletes recursively, including all contents.
                Directory.Delete(folder, true);
            }
        }

        static bool CheckBrowserEnvironmentAvailability() => CoreHelper.Instance.GetObjectFromGeneralStorage("IsBrowserEnvironmentAvailable") is not null;

        #endregion Method - Private
    }
}
