/*
 * Builds the folder paths the module uses from the roaming and local application data folders plus
 * configured names from Settings. Most are properties recomputed on each read, so a changed
 * setting takes effect at once. The WebView2 base folder depends on the session kind and an
 * environment variable. The download cache folder is created on demand for the resumable download
 * code.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography.X509Certificates;

namespace Fenvato.Smartpoint.HybridCommonModule.Common
{
    using static System.Environment;
    using Fenvato.Smartpoint.HybridCommonModule.Properties;

    internal static class PathLocation
    {
        internal static string StandardWebPluginFileFolderLocation
            => Path.Combine(GetFolderPath(SpecialFolder.ApplicationData),
                Settings.Default.Folder,
                Settings.Default.SubFolder,
                Settings.Default.PluginLocations);
                
        internal static string StandardWebPluginFileLocation
            => Path.Combine(StandardWebPluginFileFolderLocation, Settings.Default.LocationFileName);

        internal static string HybridPluginFolderLocation
            => Path.Combine(GetFolderPath(SpecialFolder.ApplicationData),
                Settings.Default.Folder,
                Settings.Default.PluginLocation);

        /// <summary>
        /// Cache folder under the plugin folder; CachedFile keeps partial downloads here, and
        /// EnsureCachedFolderExists creates it.
        /// </summary>
        internal static string PartialDownloadCacheFolderLocation
            => Path.Combine(HybridPluginFolderLocation, "__downloadCache");

        /// <summary>
        /// Each read re-runs the session check and logs again.
        /// </summary>
        internal static string Webview2Location
            => CreatePathFrom(
                BaseWebView2FolderLocation(),
                Settings.Default.Folder,
                Settings.Default.WebView2,
                Settings.Default.x86);

        private static string BaseWebView2FolderLocation()
        {
            // In a remote session the environment variable wins whenever it is set, without the
            // checks used locally; otherwise the machine-wide common application data folder is
            // used.
            if (EnvironmentHelper.IsRemoteDesktopSession())
            {
                logger.LogInfo($"{nameof(BaseWebView2FolderLocation)}: Remote Desktop Session detected.");
                string envPath = GetWebViewFolderPathFromEnv();
                string sharedPath = GetFolderPath(SpecialFolder.CommonApplicationData);
                return envPath ?? sharedPath;
            }

            logger.LogInfo($"{nameof(BaseWebView2FolderLocation)}: Local Desktop Session detected.");
            string pathFromEnv = GetWebViewFolderPathFromEnv();
            logger.LogInfo($"{nameof(BaseWebView2FolderLocation)}: Path from Environment: {pathFromEnv}");

            // Locally the variable is used only if it names an existing, non-empty folder;
            // otherwise the per-user local application data folder is the base.
            if (IsWebViewFolderLocationValid(pathFromEnv))
            {
                logger.LogInfo($"{nameof(BaseWebView2FolderLocation)}: Path from Environment is valid: {pathFromEnv}");
                return pathFromEnv;
            }

            return GetFolderPath(SpecialFolder.LocalApplicationData);
        }

        private static bool IsWebViewFolderLocationValid(string pathFromEnv)
        {
            if (string.IsNullOrEmpty(pathFromEnv)) return false;
            if (!Directory.Exists(pathFromEnv)) return false;

            // A folder with at least one file or subfolder counts as valid; an empty folder falls
            // back.
            bool hasSubFolders = Directory.GetDirectories(pathFromEnv).Any();
            bool hasFiles = Directory.GetFiles(pathFromEnv).Any();
            return hasSubFolders || hasFiles;
        }

        internal static string GetWebViewFolderPathFromEnv()
        {
            return System.Environment.GetEnvironmentVariable("FENVATO_WEBVIEW2_FOLDER_LOCATION");
        }

        internal static string BrowserUserDataLocation =>
            Path.Combine(
                GetFolderPath(SpecialFolder.LocalApplicationData),
                "Fenvato",
                "WebView2",
                "cache");

        internal static string EvergreenBrowserUserDataLocation =>
            Path.Combine(
                GetFolderPath(SpecialFolder.LocalApplicationData),
                "Fenvato",
                "WebView2",
                "SmartpointCache");

        /// <summary>
        /// The existence check skips a redundant create; CreateDirectory also builds any missing
        /// parent folders.
        /// </summary>
        internal static void EnsureCachedFolderExists()
        {
            if (!Directory.Exists(PartialDownloadCacheFolderLocation))
            {
                Directory.CreateDirectory(PartialDownloadCacheFolderLocation);
            }
        }

        /// <summary>
        /// Joins the base with the remaining parts in order, so base, Folder, WebView2 and x86
        /// become base\Folder\WebView2\x86 with the configured names.
        /// </summary>
        private static string CreatePathFrom(string path, params string[] paths)
            => Path.Combine(path, Path.Combine(paths));

        private static readonly Logger logger = Logger.Create(nameof(PathLocation));
    }
}
