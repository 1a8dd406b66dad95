/*
 * Describes a plugin package to fetch: its name, version, endpoint, local path and download
 * options. Setting Endpoint also classifies it. It counts as a WebView endpoint when it contains
 * the configured WebView2 endpoint text but not the runtime file name, compared in lower case, and
 * that flag picks the unzip folder. Properties cannot be changed from outside; UpdateWith builds a
 * new model with the supplied name, version and endpoint while keeping the local options.
 */
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Properties;

namespace Fenvato.Smartpoint.HybridCommonModule.Models {
    public class WebViewPluginModel {
        private string endpoint;
        private bool isWebViewEndpoint;

        internal WebViewPluginModel(string name,
            string version,
            string endpoint,
            string localPath,
            bool checkLocales,
            bool isRuntime,
            bool downloadInChunks = false) {
            PluginName = name;
            PluginVersion = version;
            Endpoint = endpoint;
            CheckLocales = checkLocales;
            LocalPath = localPath;
            IsRuntime = isRuntime;
            DownloadInChunks = downloadInChunks;
        }

        internal WebViewPluginModel(string localPath, bool checkLocales, bool isRuntime, bool downloadInChunks = false)
            : this(string.Empty, string.Empty, string.Empty, localPath, checkLocales, isRuntime, downloadInChunks) {
        }

        public string PluginName { get; private set; }
        public string PluginVersion { get; private set; }
        public string Endpoint { get => endpoint;
            private set {
                endpoint = value;
                // Endpoint must not be null here, since ToLower would throw; the local-only
                // constructor passes string.Empty.
                var endpoint_ = endpoint.ToLower();
                isWebViewEndpoint = endpoint_.Contains(Settings.Default.WebView2EndPoint.ToLower()) &&
                (!endpoint_.Contains(Settings.Default.WebView2RuntimeFileName.ToLower()));
            }
        }
        public bool IsDownloadable { get; private set; }
        public bool CheckLocales { get; private set; }
        public string LocalPath { get; private set; }
        public bool IsRuntime { get; private set; }
        public bool DownloadInChunks { get; private set; }
        public bool IsWebViewEndpoint { get => isWebViewEndpoint;  }
        /// <summary>
        /// WebView endpoints unzip to the WebView2 folder, and everything else goes to the hybrid
        /// plugin folder.
        /// </summary>
        internal string UnzipLocation { get => isWebViewEndpoint ? PathLocation.Webview2Location : PathLocation.HybridPluginFolderLocation; }
        

        internal WebViewPluginModel UpdateWith(string name, string version, string endpoint) =>
            new WebViewPluginModel(name, version, endpoint, LocalPath, CheckLocales, IsRuntime, DownloadInChunks);

        public override string ToString() =>
            $"Plugin name: {PluginName}, Plugin version: {PluginVersion}, Endpoint: {Endpoint}, LocalPath: {LocalPath}, CheckLocales: {CheckLocales}, IsWebViewEndpoint : {IsWebViewEndpoint}, UnzipLication: {UnzipLocation}, IsRunTime: {IsRuntime}";
    }
}
