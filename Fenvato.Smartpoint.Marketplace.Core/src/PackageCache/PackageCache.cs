using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fenvato.Smartpoint.Marketplace.Core.InstallationCatalogue;
using Fenvato.Smartpoint.Marketplace.Core.SmartpointUpdateCatalogue;

namespace Fenvato.Smartpoint.Marketplace.Core.PackageCache
{
    /// <summary>
    /// A folder of downloaded packages: one folder per application guid, one per version inside
    /// it (folder\guid\version\package.zip).
    /// </summary>
    public abstract class PackageCacheBase
    {
        protected PackageCacheBase(string folder)
        {
            Folder = folder;
        }

        public string Folder { get; private set; }

        /// <summary>
        /// The cached versions of an application, or null when none is cached.
        /// </summary>
        public ApplicationCache this[Guid applicationGuid]
        {
            get
            {
                string folder = Path.Combine(Folder, applicationGuid.ToString("D"));
                return Directory.Exists(folder) ? new ApplicationCache(folder) : null;
            }
        }

        public IEnumerable<Guid> GetApplications()
        {
            if (!Directory.Exists(Folder))
            {
                return Enumerable.Empty<Guid>();
            }

            var result = new List<Guid>();
            foreach (string folder in Directory.GetDirectories(Folder))
            {
                Guid guid;
                if (Guid.TryParse(Path.GetFileName(folder), out guid))
                {
                    result.Add(guid);
                }
            }

            return result;
        }

        /// <summary>
        /// The folder a version of an application is downloaded to (created when missing).
        /// </summary>
        public string GetVersionFolder(Guid applicationGuid, Version version)
        {
            return Directory.CreateDirectory(Path.Combine(Folder, applicationGuid.ToString("D"), version.ToString())).FullName;
        }
    }

    /// <summary>
    /// The cache of marketplace plugin and application packages, with the catalogue of what was
    /// installed from it.
    /// </summary>
    public class PluginsPackageCache : PackageCacheBase
    {
        public PluginsPackageCache(string folder)
            : base(folder)
        {
            InstallationCatalogue = new InstallationCatalogueHandler(folder);
        }

        public InstallationCatalogueHandler InstallationCatalogue { get; private set; }

        public InstallationCatalogueHandler GetInstallationCatalogue()
        {
            return InstallationCatalogue;
        }
    }

    /// <summary>
    /// The cache of Smartpoint (core) update packages; the catalogue of pending updates lives in
    /// the install folder.
    /// </summary>
    public class CorePackageCache : PackageCacheBase
    {
        public CorePackageCache(string cacheFolder, string installFolder)
            : base(cacheFolder)
        {
            SmartpointUpdateCatalogue = new SmartpointUpdateCatalogueHandler(installFolder);
        }

        public SmartpointUpdateCatalogueHandler SmartpointUpdateCatalogue { get; private set; }

        public SmartpointUpdateCatalogueHandler GetSmartpointUpdateCatalogue()
        {
            return SmartpointUpdateCatalogue;
        }
    }

    /// <summary>
    /// The cached versions of one application.
    /// </summary>
    public class ApplicationCache
    {
        public ApplicationCache(string folder)
        {
            Folder = folder;
        }

        public string Folder { get; private set; }

        /// <summary>
        /// The versions cached, lowest first (folders not named as a version are ignored).
        /// </summary>
        public IEnumerable<ApplicationVersionInfo> GetVersions()
        {
            var result = new List<ApplicationVersionInfo>();
            foreach (string folder in Directory.GetDirectories(Folder))
            {
                Version version;
                if (Version.TryParse(Path.GetFileName(folder), out version))
                {
                    result.Add(new ApplicationVersionInfo(version, folder));
                }
            }

            return result.OrderBy(v => v.Version).ToList();
        }

        public ApplicationVersionInfo GetMaxVersion()
        {
            return GetVersions().LastOrDefault();
        }

        /// <summary>
        /// The Smartpoint update versions cached, in the order they install (lowest first).
        /// </summary>
        public IEnumerable<ApplicationVersionInfo> GetSmartpointUpdateVersions()
        {
            return GetVersions();
        }
    }

    /// <summary>
    /// One cached version: its folder and the package zip in it.
    /// </summary>
    public class ApplicationVersionInfo
    {
        public ApplicationVersionInfo(Version version, string folder)
        {
            Version = version;
            Folder = folder;
        }

        public Version Version { get; private set; }

        public string Folder { get; private set; }

        /// <summary>
        /// The package zip of the version, or null when none was downloaded.
        /// </summary>
        public string PackageFile
        {
            get { return Directory.GetFiles(Folder, "*.zip").FirstOrDefault(); }
        }

        /// <summary>
        /// When the package was downloaded (the zip's write time; the folder's when there is none).
        /// </summary>
        public DateTime DownloadDateTime
        {
            get
            {
                string file = PackageFile;
                return file != null ? File.GetLastWriteTime(file) : Directory.GetCreationTime(Folder);
            }
        }
    }
}
