/*
 * The constructor saves the machine's InstalledData.xml and replaces it with one naming a temp
 * cache and plugins folder. It then resets InstalledData. Dispose writes the saved text back and
 * resets again. If no file existed before, it deletes the file and any now-empty Smartpoint and
 * Fenvato folders. Download places a package zip with its manifest at cache\guid\version and
 * writes a User-scope marketplace manifest beside it. The tests build PluginsUpdaterHelper over
 * these folders. Two versions must give one pending installation at the higher version, and a
 * package written 31 days ago must be preselected and not selectable.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Fenvato.Marketplace.Updater;
using Fenvato.Marketplace.Updater.Helpers;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.Smartpoint.Marketplace.Core;
using Fenvato.Smartpoint.Marketplace.Core.Helpers.Manifests;
using Fenvato.Smartpoint.Marketplace.Core.PackageCache;
using Ionic.Zip;
using Xunit;

namespace Fenvato.Tests.MarketplaceUpdater
{
    /// <summary>
    /// The marketplace updater (part 112) reads the packages the client downloaded into the
    /// plugins cache that the installation data names. The test points the installation data
    /// (the machine's InstalledData.xml, put back afterwards) at a cache of its own.
    /// </summary>
    public class PendingPackagesTests : IDisposable
    {
        private static readonly Guid PluginGuid = new Guid("0B7D6C1A-5E2F-4A3B-9C8D-7E6F5A4B3C2D");

        private readonly string folder = Path.Combine(Path.GetTempPath(), "mpupdater-" + Guid.NewGuid().ToString("N"));
        private readonly string dataFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Fenvato", "Smartpoint", "InstalledData.xml");
        /// <summary>
        /// Null when no InstalledData.xml existed before the test; Dispose uses that to decide
        /// whether to remove it.
        /// </summary>
        private readonly string savedData;

        public PendingPackagesTests()
        {
            // Creating the folder lets Save succeed on a machine with no installation data yet.
            Directory.CreateDirectory(Path.GetDirectoryName(dataFile));
            savedData = File.Exists(dataFile) ? File.ReadAllText(dataFile) : null;
            new XDocument(new XElement("InstalledData",
                new XElement("PluginsCacheDir", Path.Combine(folder, "cache")),
                new XElement("PluginsDir", Path.Combine(folder, "plugins")))).Save(dataFile);
            // Reset after the file is written, because Download reads PluginsCacheDir from
            // InstalledData.Instance.
            InstalledData.Instance.ResetFilePath();
        }

        public void Dispose()
        {
            // When no file existed, a minimal document is written first and then removed below.
            File.WriteAllText(dataFile, savedData ?? "<InstalledData />");
            InstalledData.Instance.ResetFilePath();
            if (savedData == null)
            {
                File.Delete(dataFile);
                // Walks up from Smartpoint to Fenvato and deletes each folder only when it is
                // empty. The loop stops at the first folder with another name, so
                // CommonApplicationData itself is never touched.
                for (var dir = new DirectoryInfo(Path.GetDirectoryName(dataFile)); dir.Name == "Smartpoint" || dir.Name == "Fenvato"; dir = dir.Parent)
                {
                    if (!dir.EnumerateFileSystemInfos().Any())
                    {
                        dir.Delete();
                    }
                }
            }

            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A package as the client stores it: cache\guid\version\package.zip with the install
        /// manifest beside it.
        /// </summary>
        private string Download(string version)
        {
            string versionFolder = new PluginsPackageCache(InstalledData.Instance.PluginsCacheDir).GetVersionFolder(PluginGuid, new Version(version));
            using (var zip = new ZipFile())
            {
                zip.AddEntry("manifest.xml", "<manifest id=\"" + PluginGuid + "\" name=\"Demo plugin\" version=\"" + version + "\"><actions /></manifest>");
                zip.Save(Path.Combine(versionFolder, "package.zip"));
            }

            // The manifest beside package.zip gives the package its User scope, which appears as
            // pending.Scope.
            ManifestExtensions.WriteMarketplaceManifest(versionFolder, PackageScope.User);
            return Path.Combine(versionFolder, "package.zip");
        }

        [Fact]
        public void The_downloaded_package_is_pending_installation_in_its_latest_version()
        {
            Download("1.1.0.0");
            Download("1.2.0.0");

            var helper = new PluginsUpdaterHelper(Path.Combine(folder, "cache"), Path.Combine(folder, "plugins"), false);

            Assert.True(helper.HasPendingInstallations);
            // Nothing exists under the plugins folder, so the package counts only as a new
            // installation.
            Assert.False(helper.HasPendingUpdates);
            Assert.False(helper.HasPendingUninstallations);
            UpdateInfo pending = Assert.Single(helper.PendingInstallations);
            Assert.Equal(PluginGuid, pending.Guid);
            Assert.Equal("Demo plugin", pending.ManifestName);
            Assert.Equal("1.2.0.0", pending.ManifestVersion);
            Assert.Equal(PackageScope.User, pending.Scope);
            Assert.True(pending.IsSelectable);
            // A recent package can be postponed: it is selectable and not preselected.
            Assert.False(pending.IsSelected);
        }

        [Fact]
        public void A_package_waiting_over_thirty_days_can_no_longer_be_postponed()
        {
            // Dates package.zip 31 days back, past the thirty-day limit the test names.
            File.SetLastWriteTime(Download("1.2.0.0"), DateTime.Now.AddDays(-31));

            var helper = new PluginsUpdaterHelper(Path.Combine(folder, "cache"), Path.Combine(folder, "plugins"), false);

            UpdateInfo pending = helper.PendingInstallations.Single();
            Assert.False(pending.IsSelectable);
            Assert.True(pending.IsSelected);
        }
    }
}
