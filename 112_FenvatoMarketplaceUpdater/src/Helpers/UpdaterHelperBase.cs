/*
 * Shared helpers for the updater. They locate the plugin cache file under the local application
 * data folder and delete it, extract single entries or whole packages into fresh temporary
 * folders, and classify a package zip by the installer it contains. Subclasses supply installPath
 * and cachePath; the static unzip helpers work only from the zip path they are given.
 * CoreUpdaterHelper uses CheckZipFileContent to reject invalid packages before installing.
 */
using Ionic.Zip;
using System;
using System.IO;
using System.Linq;
using Fenvato.Marketplace.Updater.Enums;
using Fenvato.Marketplace.Updater.Properties;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.Smartpoint.Marketplace.Core.PackageCache;
using Fenvato.Marketplace.Manifest;

namespace Fenvato.Marketplace.Updater.Helpers
{
    public class UpdaterHelperBase
    {
        protected string installPath;
        protected string cachePath;
        protected PluginsPackageCache v;
        /// <summary>
        /// The file name comes from application settings and also serves as the search pattern in
        /// DeletePluginsCache.
        /// </summary>
        internal string CachedPluginsFile => Path.Combine(InstalledData.LocalAppDataFolder.FullName, "Smartpoint", Settings.Default.CachePluginLoaded);
        internal string CachedPluginsFolder => Path.Combine(InstalledData.LocalAppDataFolder.FullName, "Smartpoint");

        /// <summary>
        /// Extracts one entry whose name matches file case-insensitively into a new Guid-named
        /// folder beside the zip. It returns the entry's path, or an empty string if nothing
        /// matched; the folder is created either way. Entry names include any folder prefix, so
        /// "manifest.xml" does not match "sub/manifest.xml".
        /// </summary>
        internal static string UnzipFileFromPackage(string zipFile, string file)
        {
            string result = string.Empty;

            string tempPath = Path.Combine(Directory.GetParent(zipFile).FullName, Guid.NewGuid().ToString());

            if (Directory.Exists(tempPath))
                Directory.Delete(tempPath);

            Directory.CreateDirectory(tempPath);

            using (ZipFile zip = ZipFile.Read(zipFile))
            {
                foreach (ZipEntry z in zip)
                {
                    if (z.FileName.ToLower() == file.ToLower())
                    {
                        z.Extract(tempPath, ExtractExistingFileAction.OverwriteSilently);
                        // The path uses the caller's spelling: asking for "Manifest.XML" when the
                        // entry is "manifest.xml" returns a path ending in "Manifest.XML".
                        result = Path.Combine(tempPath, file);
                        break;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Extracts the whole package into a new Guid-named folder beside the zip and returns that
        /// folder; nothing here removes it afterwards.
        /// </summary>
        internal static string UnzipContentFromPackage(string zipFile)
        {
            string result = string.Empty;

            string tempPath = Path.Combine(Directory.GetParent(zipFile).FullName, Guid.NewGuid().ToString());

            if (Directory.Exists(tempPath))
                Directory.Delete(tempPath);

            Directory.CreateDirectory(tempPath);

            using (ZipFile zip = ZipFile.Read(zipFile))
            {
                zip.ExtractAll(tempPath);
                result = tempPath;
            }
            return result;
        }

        /// <summary>
        /// Deletes only the first file matching the settings pattern, and returns true only when no
        /// match remains afterwards. Two matching files therefore give false after one is deleted.
        /// A missing folder or no match also gives false, and only IOException is caught and
        /// logged.
        /// </summary>
        internal bool DeletePluginsCache()
        {
            string filter = Settings.Default.CachePluginLoaded;

            DirectoryInfo cacheDirectoryInfo = new DirectoryInfo(CachedPluginsFolder);

            if (cacheDirectoryInfo != null && cacheDirectoryInfo.Exists)
            {
                FileInfo[] files = cacheDirectoryInfo.GetFiles(filter);

                if (files != null && files.Length > 0)
                {
                    try
                    {
                        files[0].Delete();

                        //check the file is deleted!!!
                        if (cacheDirectoryInfo.GetFiles(filter).Length == 0)
                            return true;
                    }
                    catch (IOException iOException)
                    {
                        UpdaterLogger.LogException(iOException, $"Plugin cache file couldn't be deleted.");
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks in priority order: a manifest.xml entry wins over setup.exe, which wins over an
        /// MSI, and the first two names are compared case-insensitively. An MSI counts only when
        /// exactly one *.msi entry exists; for example, a zip holding app.msi and tools.msi and
        /// neither other file is Invalid. installFile stays empty unless a type is found.
        /// </summary>
        internal ZipFileContentType CheckZipFileContent(string zipPath, out string installFile)
        {
            ZipFileContentType contentType = ZipFileContentType.Invalid;

            installFile = string.Empty;

            // A missing file or non-zip input returns Invalid without opening the archive.
            if (!File.Exists(zipPath) || !ZipFile.IsZipFile(zipPath))
                return ZipFileContentType.Invalid;

            using (ZipFile zip = ZipFile.Read(zipPath))
            {
                if (zip.Entries.Any(z=>z.FileName.ToLower() == "manifest.xml"))
                    //No binaries to install just a manifest file to update a manifest in the program folder
                {
                    installFile = zip.Entries.SingleOrDefault(z => z.FileName.ToLower() == "manifest.xml").FileName;
                    return ZipFileContentType.Manifest;
                }
                else if (zip.Entries.Any(z => z.FileName.ToLower() == "setup.exe"))
                    //Install binaries using Burn engine
                {
                    installFile = zip.Entries.SingleOrDefault(z => z.FileName.ToLower() == "setup.exe").FileName;
                    return ZipFileContentType.Setup;
                }
                else if (zip.SelectEntries("*.msi").Any() && zip.SelectEntries("*.msi").Count() == 1)
                {
                    installFile = zip.SelectEntries("*.msi").First().FileName;
                    return ZipFileContentType.Msi;
                }
            }
            return contentType;
        }

        /// <summary>
        /// Copies the manifest to a temporary folder
        /// </summary>
        /// <param name="packageFileName"></param>
        /// <returns></returns>
        protected string GetCopyOfManifestPath(string packageFileName)
        {
            // Extracts a top-level entry named exactly "manifest.xml" into the system temp folder,
            // overwriting any earlier copy; unlike the other helpers, the match here is
            // case-sensitive. The returned path is built whether or not an entry matched, so it
            // may name a file from an earlier extraction or no file at all.
            string path = Path.GetTempPath();
            Directory.CreateDirectory(path);

            using (ZipFile zip = ZipFile.Read(packageFileName))
            {
                foreach (ZipEntry z in zip)
                {
                    if (z.FileName == "manifest.xml")
                    {
                        z.Extract(path, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
            }
            return Path.Combine(path, "manifest.xml");
        }
    }
}
