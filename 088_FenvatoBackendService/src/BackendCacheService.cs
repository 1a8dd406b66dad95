/*
 * Saves the latest backend settings as JSON and the loyalty data as XML in a cache folder under
 * the hotel retail local directory, and loads them back. Every save and load goes through Write or
 * Read. These work out the path at call time and log any exception instead of throwing. On failure
 * a save is skipped and a load returns null, so callers must handle null.
 */
using System;
using System.IO;
using System.Xml;
using Newtonsoft.Json;
using Fenvato.BackendService.Interfaces;
using Fenvato.BackendService.Models.Response;
using Fenvato.Core.Helpers;
using Fenvato.Core.Services;

namespace Fenvato.BackendService
{
    /// <summary>
    /// Keeps the last settings and loyalty data the backend service returned in files under the
    /// hotel retail folder, for when the service cannot be reached. A missing or unreadable file
    /// gives null.
    /// </summary>
    public class BackendCacheService : IBackendCacheService
    {
        private const string CacheFolderName = "Cache";
        private const string SettingsFileName = "settings.json";
        private const string LoyaltyFileName = "loyalty.xml";

        private readonly ILoggingService loggingService;

        public BackendCacheService(ILoggingService loggingService)
        {
            this.loggingService = loggingService;
        }

        public void SaveSettingsToCache(BackendServiceResponse response)
        {
            // Newtonsoft serializes the whole response, and WriteAllText replaces any earlier
            // file, so only the latest settings are kept.
            Write(SettingsFileName, path => File.WriteAllText(path, JsonConvert.SerializeObject(response)));
        }

        public BackendServiceResponse LoadSettingsFromCache()
        {
            return Read(SettingsFileName, path => JsonConvert.DeserializeObject<BackendServiceResponse>(File.ReadAllText(path)));
        }

        public void SaveLoyaltyToCache(XmlDocument loyalty)
        {
            // XmlDocument.Save(string) fits Action<string>, so Write hands it the cache path
            // directly.
            Write(LoyaltyFileName, loyalty.Save);
        }

        public XmlDocument LoadLoyaltyFromCache()
        {
            return Read(LoyaltyFileName, path =>
            {
                var document = new XmlDocument();
                document.Load(path);
                return document;
            });
        }

        private string GetPath(string fileName)
        {
            var directory = HotelRetailLocalDirectoryHelper.CompileDirectory(CacheFolderName);
            return Path.Combine(directory, fileName);
        }

        private void Write(string fileName, Action<string> write)
        {
            try
            {
                write(GetPath(fileName));
            }
            catch (Exception e)
            {
                loggingService.LogError(e);
            }
        }

        private T Read<T>(string fileName, Func<string, T> read) where T : class
        {
            try
            {
                var path = GetPath(fileName);
                // A missing file returns null without throwing, so an empty cache is not logged as
                // an error; unreadable or unparsable files end in the catch and are logged.
                return File.Exists(path) ? read(path) : null;
            }
            catch (Exception e)
            {
                loggingService.LogError(e);
                return null;
            }
        }
    }
}
