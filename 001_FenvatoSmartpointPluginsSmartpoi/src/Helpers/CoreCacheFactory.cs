/*
 * Builds a new CorePackageCache on each call from two folders: a nested updates-cache path under
 * the common application-data folder and a nested core path under the installation's local
 * app-data folder.
 */
using System;
using System.IO;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.Smartpoint.Marketplace.Core.PackageCache;

namespace Fenvato.Smartpoint.Plugins.SmartpointUpdates.Helpers
{
    internal static class CoreCacheFactory
    {
        internal static CorePackageCache GetNew()
        {
            return new CorePackageCache(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Fenvato", "Smartpoint", "UpdatesCache", "Core"), Path.Combine(InstalledData.LocalAppDataFolder.FullName, "Smartpoint", "Core"));
        }
    }
}
