using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Fenvato.Marketplace.Manifest;
using Fenvato.Smartpoint.Marketplace.Core.PackageCache;
using Ionic.Zip;

namespace Fenvato.Smartpoint.Marketplace.Core.Helpers.Manifests
{
    /// <summary>
    /// The marketplace's install manifest of a cached package version (MPManifest.xml beside the
    /// zip): the scope the package installs for.
    /// </summary>
    public class MPInstallManifest
    {
        public const string FileName = "MPManifest.xml";

        public PackageScope Scope { get; set; }
    }

    /// <summary>
    /// The install manifest of a Smartpoint update (SPManifest.xml beside binaries.zip): the MD5
    /// of binaries.zip the update service gave.
    /// </summary>
    public class SmartpointManifest
    {
        public const string FileName = "SPManifest.xml";

        public byte[] Hash { get; set; }
    }

    public static class ManifestExtensions
    {
        public const string PackageManifestName = "manifest.xml";

        /// <summary>
        /// The package manifest (manifest.xml at the root of the version's zip), or null when the
        /// version has no zip or the zip no manifest.
        /// </summary>
        public static PackageManifest ReadManifest(this ApplicationVersionInfo versionInfo)
        {
            string packageFile = versionInfo.PackageFile;
            if (packageFile == null)
            {
                return null;
            }

            using (ZipFile zip = ZipFile.Read(packageFile))
            {
                ZipEntry entry = zip.Entries.FirstOrDefault(z => string.Equals(z.FileName, PackageManifestName, StringComparison.OrdinalIgnoreCase));
                if (entry == null)
                {
                    return null;
                }

                using (var stream = new MemoryStream())
                {
                    entry.Extract(stream);
                    stream.Position = 0;
                    return PackageManifestReader.Read(XDocument.Load(stream));
                }
            }
        }

        /// <summary>
        /// The version's install manifest; a version downloaded without one installs globally.
        /// </summary>
        public static MPInstallManifest ReadMarketplaceManifest(this ApplicationVersionInfo versionInfo)
        {
            string path = Path.Combine(versionInfo.Folder, MPInstallManifest.FileName);
            var result = new MPInstallManifest { Scope = PackageScope.Global };
            if (File.Exists(path))
            {
                result.Scope = (PackageScope)Enum.Parse(typeof(PackageScope), (string)XDocument.Load(path).Root.Attribute("scope"));
            }

            return result;
        }

        /// <summary>
        /// The Smartpoint update's install manifest, or null when it is missing.
        /// </summary>
        public static SmartpointManifest ReadSmartpointManifest(this ApplicationVersionInfo versionInfo)
        {
            string path = Path.Combine(versionInfo.Folder, SmartpointManifest.FileName);
            if (!File.Exists(path))
            {
                return null;
            }

            return new SmartpointManifest { Hash = Convert.FromBase64String((string)XDocument.Load(path).Root.Attribute("hash")) };
        }

        public static void WriteMarketplaceManifest(string versionFolder, PackageScope scope)
        {
            new XDocument(new XElement("mpInstallManifest", new XAttribute("scope", scope))).Save(Path.Combine(versionFolder, MPInstallManifest.FileName));
        }

        public static void WriteSmartpointManifest(string versionFolder, string base64Hash)
        {
            new XDocument(new XElement("spManifest", new XAttribute("hash", base64Hash))).Save(Path.Combine(versionFolder, SmartpointManifest.FileName));
        }
    }
}
