/*
 * Builds cache file names and full paths per tenant token, in JSON, binary, XML and zip forms. The
 * public name methods call private helpers that join an optional UAT prefix, the token and an
 * extension. The full-location methods then join that name onto either CacheDirectory, which
 * depends on app settings, or LocalCacheDirectory, which always points at the per-user folder.
 * CacheDirectory reads the setting on each access, so it has no stored state.
 */
using System;
using System.Configuration;
using System.IO;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class CachedContextConstants
    {
        private const string ConfigKey = "cacheFolderName";
        /// <summary>
        /// Relative folder names from configuration are joined under this server root.
        /// </summary>
        private const string ServerDirectory = @"C:\Enterprise\";
        private const string LocalDirectory = @"Fenvato\Enterprise\";

        private const string JsonExtension = ".json";
        private const string BinaryExtension = ".bin";
        private const string XmlExtension = ".xml";
        private const string ZipExtension = ".zip";
        private const string UatPrefix = "UAT";

        /// <summary>
        /// Resolves to the per-user local application data folder plus "Fenvato\Enterprise\". It
        /// is independent of configuration and always gives the local copy.
        /// </summary>
        public static string LocalCacheDirectory => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), LocalDirectory);

        public static string CacheDirectory
        {
            get
            {
                var configValue = ConfigurationManager.AppSettings[ConfigKey];
                // A missing or empty setting falls back to the per-user local folder.
                if (string.IsNullOrEmpty(configValue))
                {
                    return LocalCacheDirectory;
                }

                // A rooted value such as D:\Cache is returned unchanged; a relative one such as
                // Shared becomes C:\Enterprise\Shared.
                if (Path.IsPathRooted(configValue))
                {
                    return configValue;
                }

                return Path.Combine(ServerDirectory, configValue);
            }
        }

        public static string JsonFileName(string tenantToken, bool uatMode)
        {
            return Json(tenantToken, uatMode);
        }

        public static string ZippedFileName(string tenantToken, bool uatMode)
        {
            return Zip(tenantToken, uatMode);
        }

        public static string BinaryFileName(string tenantToken, bool uatMode)
        {
            return Binary(tenantToken, uatMode);
        }

        public static string XmlFileName(string tenantToken, bool uatMode)
        {
            return Xml(tenantToken, uatMode);
        }

        public static string JsonFileFullLocation(string tenantToken, bool uatMode)
        {
            return Path.Combine(CacheDirectory, JsonFileName(tenantToken, uatMode));
        }

        public static string ZippedFileFullLocation(string tenantToken, bool uatMode)
        {
            return Path.Combine(CacheDirectory, ZippedFileName(tenantToken, uatMode));
        }

        public static string BinaryFileFullLocation(string tenantToken, bool uatMode)
        {
            return Path.Combine(CacheDirectory, BinaryFileName(tenantToken, uatMode));
        }

        /// <summary>
        /// The parameter is named licenseKey here but is used exactly as the tenant token is in the
        /// sibling methods.
        /// </summary>
        public static string XmlFileFullLocation(string licenseKey, bool uatMode)
        {
            return Path.Combine(CacheDirectory, XmlFileName(licenseKey, uatMode));
        }

        /// <summary>
        /// Always local, for example token "abc" with uatMode true gives
        /// LocalAppData\Fenvato\Enterprise\UATabc.json.
        /// </summary>
        public static string JsonLocalFullLocation(string tenantToken, bool uatMode)
        {
            return Path.Combine(LocalCacheDirectory, Json(tenantToken, uatMode));
        }

        public static string ZippedLocalFullLocation(string tenantToken, bool uatMode)
        {
            return Path.Combine(LocalCacheDirectory, Zip(tenantToken, uatMode));
        }

        public static string BinaryLocalFullLocation(string tenantToken, bool uatMode)
        {
            return Path.Combine(LocalCacheDirectory, Binary(tenantToken, uatMode));
        }

        public static string XmlLocalFullLocation(string tenantToken, bool uatMode)
        {
            return Path.Combine(LocalCacheDirectory, Xml(tenantToken, uatMode));
        }

        private static string Json(string fileName, bool uatMode)
        {
            // No separator is put between prefix and name: fileName abc gives abc.json with
            // uatMode false and UATabc.json with uatMode true.
            return $"{GetUatPrefix(uatMode)}{fileName}{JsonExtension}";
        }

        private static string Zip(string fileName, bool uatMode)
        {
            return $"{GetUatPrefix(uatMode)}{fileName}{ZipExtension}";
        }

        private static string Binary(string fileName, bool uatMode)
        {
            return $"{GetUatPrefix(uatMode)}{fileName}{BinaryExtension}";
        }

        private static string Xml(string filename, bool uatMode)
        {
            return $"{GetUatPrefix(uatMode)}{filename}{XmlExtension}";
        }

        /// <summary>
        /// Returns UAT only in UAT mode, otherwise an empty string, so file names carry no prefix.
        /// </summary>
        private static string GetUatPrefix(bool uatMode)
        {
            if (!uatMode)
            {
                return string.Empty;
            }
            return UatPrefix;
        }
    }
}
