/*
 * Builds a new plugin package cache rooted in a folder under the machine-wide common application
 * data directory, with the subpath taken from the PendingUpdatesTempPathAdmin setting.
 */
using System;
using System.IO;
using Fenvato.Smartpoint.Marketplace.Core.PackageCache;

namespace Fenvato.Marketplace.Client.App.Helpers
{
    internal static class PackageCacheFactory
    {
        public static PluginsPackageCache GetNew()
        {
            var tempFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Properties.Settings.Default.PendingUpdatesTempPathAdmin);
            return new PluginsPackageCache(tempFolder);
        }
    }
}
