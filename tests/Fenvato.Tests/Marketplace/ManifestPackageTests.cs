/*
 * Builds a package zip in a temp plugins cache, holding a manifest and the listed files, and reads
 * it back through the cache. It then installs it with PackageHandlingHelper into the custom and
 * core folders named by the environment map. The tests check the manifest fields. They also check
 * that CopyFile writes under the custom location and smartpointFileReplaceOrCreate under the core
 * location. When a later action fails with ManifestException, the earlier copies are undone, but
 * files already in the target folder stay. Each instance creates its own folder in the constructor
 * and deletes it in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Fenvato.Marketplace.Manifest;
using Fenvato.Marketplace.Manifest.Exceptions;
using Fenvato.Smartpoint.Marketplace.Core.Helpers.Manifests;
using Fenvato.Smartpoint.Marketplace.Core.Helpers.Packages;
using Fenvato.Smartpoint.Marketplace.Core.PackageCache;
using Ionic.Zip;
using Xunit;

namespace Fenvato.Tests.Marketplace
{
    public class ManifestPackageTests : IDisposable
    {
        private static readonly Guid PluginGuid = new Guid("6F1C2B9E-3D4A-4E5B-8C7D-112233445566");

        private readonly string folder = Path.Combine(Path.GetTempPath(), "marketplace-" + Guid.NewGuid().ToString("N"));

        public ManifestPackageTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string Custom => Path.Combine(folder, "custom");

        private string Core => Path.Combine(folder, "core");

        /// <summary>
        /// Maps the two install-location variables the actions resolve to test subfolders; a new
        /// dictionary is built on each read.
        /// </summary>
        private IDictionary<string, string> Environment => new Dictionary<string, string>
        {
            { "SmartpointCustomInstallLocation", Custom },
            { "SmartpointCoreInstallLocation", Core }
        };

        /// <summary>
        /// A package zip in the plugins cache (cache\guid\version\package.zip) holding the
        /// manifest and the given files.
        /// </summary>
        private PluginsPackageCache CachePackage(string actions, params string[] files)
        {
            var cache = new PluginsPackageCache(Path.Combine(folder, "cache"));
            // The version folder comes from the cache itself, so the zip lands where cache[guid]
            // and GetMaxVersion look for it.
            string versionFolder = cache.GetVersionFolder(PluginGuid, new Version(1, 2, 0, 0));
            using (var zip = new ZipFile())
            {
                zip.AddEntry("manifest.xml",
                    "<manifest id=\"" + PluginGuid + "\" name=\"Demo plugin\" version=\"1.2.0.0\"><actions>" + actions + "</actions></manifest>");
                foreach (string file in files)
                {
                    // Each entry's text is "content of " plus its path. For example, Demo.dll
                    // holds "content of Demo.dll", which the assertions compare against.
                    zip.AddEntry(file, "content of " + file);
                }

                zip.Save(Path.Combine(versionFolder, "package.zip"));
            }

            return cache;
        }

        [Fact]
        public void The_cached_package_manifest_is_read_and_its_actions_copy_the_plugin_and_write_its_settings()
        {
            var cache = CachePackage(
                "<CopyFile fromFileName=\"Demo.dll\" toFileName=\"Demo/Demo.dll\"/>" +
                "<smartpointFileReplaceOrCreate filePath=\"Settings/Demo.config\"/>",
                "Demo.dll", "Settings/Demo.config");

            ApplicationVersionInfo version = cache[PluginGuid].GetMaxVersion();
            PackageManifest manifest = version.ReadManifest();
            PackageHandlingHelper.InstallPackage(version.PackageFile, Environment, false);

            Assert.Equal("Demo plugin", manifest.Name);
            Assert.Equal(new Version(1, 2, 0, 0), manifest.Version);
            Assert.Equal("content of Demo.dll", File.ReadAllText(Path.Combine(Custom, "Demo", "Demo.dll")));
            // The config entry's path Settings/Demo.config is written under the core location as
            // core\Settings\Demo.config.
            Assert.Equal("content of Settings/Demo.config", File.ReadAllText(Path.Combine(Core, "Settings", "Demo.config")));
        }

        [Fact]
        public void When_an_action_fails_the_actions_already_run_are_undone()
        {
            var cache = CachePackage(
                "<CopyFile fromFileName=\"Demo.dll\" toFileName=\"Demo/Demo.dll\"/>" +
                "<CopyFile fromFileName=\"Missing.dll\" toFileName=\"Other/Missing.dll\"/>",
                "Demo.dll");

            Assert.Throws<ManifestException>(() =>
                PackageHandlingHelper.InstallPackage(cache[PluginGuid].GetMaxVersion().PackageFile, Environment, false));

            // Undoing the first copy also removes the Demo folder it created.
            Assert.False(Directory.Exists(Path.Combine(Custom, "Demo")));
        }

        [Fact]
        public void Undoing_a_copied_file_leaves_the_other_files_of_its_folder()
        {
            // The folder and Keep.txt exist before installing, so undoing must remove only the
            // copied file and not the folder.
            Directory.CreateDirectory(Path.Combine(Custom, "Demo"));
            File.WriteAllText(Path.Combine(Custom, "Demo", "Keep.txt"), "kept");
            var cache = CachePackage(
                "<CopyFile fromFileName=\"Demo.dll\" toFileName=\"Demo/Demo.dll\"/>" +
                "<CopyFile fromFileName=\"Missing.dll\" toFileName=\"Other/Missing.dll\"/>",
                "Demo.dll");

            Assert.Throws<ManifestException>(() =>
                PackageHandlingHelper.InstallPackage(cache[PluginGuid].GetMaxVersion().PackageFile, Environment, false));

            Assert.False(File.Exists(Path.Combine(Custom, "Demo", "Demo.dll")));
            Assert.Equal("kept", File.ReadAllText(Path.Combine(Custom, "Demo", "Keep.txt")));
        }
    }
}
