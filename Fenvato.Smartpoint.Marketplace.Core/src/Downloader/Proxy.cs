using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using Fenvato.Marketplace.ClientLibrary;
using Fenvato.Marketplace.Services.Interface;
using Fenvato.Smartpoint.Marketplace.Core.PackageCache;

namespace Fenvato.Smartpoint.Marketplace.Core.Downloader
{
    /// <summary>
    /// Progress of a package the proxy downloads from the marketplace.
    /// </summary>
    public class DownloadRequestProgressData
    {
        public Guid Guid { get; set; }

        public string Version { get; set; }

        public int Percent { get; set; }
    }

    /// <summary>
    /// Where the proxy reports to its host: download progress and log messages.
    /// </summary>
    public class ProxyUIContext
    {
        private static readonly ProxyUIContext context = new ProxyUIContext();

        public static ProxyUIContext Context
        {
            get { return context; }
        }

        public Action<DownloadRequestProgressData> ProgressChangedCallback { get; set; }

        public Action<string> MessageLogCallback { get; set; }

        internal void Log(string format, params object[] args)
        {
            string message = string.Format(format, args);
            MpTracing.TraceInfo(message);
            MessageLogCallback?.Invoke(message);
        }

        internal void Progress(Guid guid, string version, int percent)
        {
            ProgressChangedCallback?.Invoke(new DownloadRequestProgressData { Guid = guid, Version = version, Percent = percent });
        }
    }

    /// <summary>
    /// The marketplace proxy's settings, read from the host's appSettings when the proxy starts:
    /// MarketplaceServicesConfig (the client configuration of the marketplace services, default
    /// marketplaceServices.config), PackagesBaseUrl (where packages download from, as
    /// base/guid/version) and ProxyCacheFolder (default ProgramData\Fenvato\Marketplace\ProxyCache).
    /// </summary>
    public static class ProxyContext
    {
        public static string ServicesConfigFile { get; private set; }

        public static string PackagesBaseUrl { get; private set; }

        public static PluginsPackageCache Cache { get; private set; }

        public static void StartProxyContext()
        {
            var settings = ConfigurationManager.AppSettings;
            ServicesConfigFile = settings["MarketplaceServicesConfig"] ?? "marketplaceServices.config";
            PackagesBaseUrl = settings["PackagesBaseUrl"] ?? "http://localhost:19905/Package/";
            Cache = new PluginsPackageCache(settings["ProxyCacheFolder"]
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Fenvato", "Marketplace", "ProxyCache"));
            ProxyUIContext.Context.Log("Proxy started. Marketplace services from {0}, packages from {1}, cache in {2}", ServicesConfigFile, PackagesBaseUrl, Cache.Folder);
        }
    }

    /// <summary>
    /// Callback home for the clients behind the proxy: each request goes on to the marketplace and
    /// its answer comes back unchanged.
    /// </summary>
    public class CallbackHomeService : ICallBackHomeService
    {
        public NewUpdatesResponse CheckForNewUpdates(NewUpdatesRequest request)
        {
            ProxyUIContext.Context.Log("Callback home from user {0}", request.UserId);
            var marketplace = new ServiceFactory(ProxyContext.ServicesConfigFile).CallBackHomeServiceClient(null, null);
            try
            {
                return marketplace.CheckForNewUpdates(request);
            }
            finally
            {
                ((ICommunicationObject)marketplace).Abort();
            }
        }
    }

    [ServiceContract]
    public interface IProxyDownloadService
    {
        /// <summary>
        /// The package zip of a version, from the proxy's cache.
        /// </summary>
        [OperationContract]
        byte[] DownloadPackage(Guid guid, string version);
    }

    /// <summary>
    /// Serves packages to the clients behind the proxy from its cache, downloading a package from
    /// the marketplace the first time it is asked for.
    /// </summary>
    public class ProxyDownloadService : IProxyDownloadService
    {
        public byte[] DownloadPackage(Guid guid, string version)
        {
            string folder = ProxyContext.Cache.GetVersionFolder(guid, Version.Parse(version));
            string file = Directory.GetFiles(folder, "*.zip").FirstOrDefault();
            if (file == null)
            {
                file = Path.Combine(folder, "package.zip");
                string url = string.Format("{0}{1:D}/{2}", ProxyContext.PackagesBaseUrl, guid, version);
                ProxyUIContext.Context.Log("Downloading {0}", url);
                using (var client = new WebClient())
                {
                    // 100 is reported once, below, when the package is in the cache.
                    client.DownloadProgressChanged += (s, e) => { if (e.ProgressPercentage < 100) ProxyUIContext.Context.Progress(guid, version, e.ProgressPercentage); };
                    try
                    {
                        client.DownloadFileTaskAsync(url, file + ".part").Wait();
                    }
                    catch
                    {
                        // A refused download leaves nothing in the cache: not its version's folder, nor
                        // the package's when no other version is cached.
                        Directory.Delete(folder, true);
                        if (!Directory.EnumerateFileSystemEntries(Path.GetDirectoryName(folder)).Any())
                            Directory.Delete(Path.GetDirectoryName(folder));
                        throw;
                    }
                }

                File.Move(file + ".part", file);
                ProxyUIContext.Context.Progress(guid, version, 100);
            }

            return File.ReadAllBytes(file);
        }
    }
}
