using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Fenvato.Marketplace.Manifest;
using Fenvato.Marketplace.Manifest.Actions;
using Fenvato.Marketplace.Manifest.Exceptions;
using Fenvato.Smartpoint.Marketplace.Core.Helpers.Manifests;
using Ionic.Zip;

namespace Fenvato.Smartpoint.Marketplace.Core.Helpers.Packages
{
    /// <summary>
    /// Installs and uninstalls manifest packages: the zip is unpacked to a temporary folder, its
    /// manifest.xml read, and the manifest's actions run (or undone) with the package's variables
    /// plus the caller's environment (which overrides a variable of the same name).
    /// </summary>
    public static class PackageHandlingHelper
    {
        /// <summary>
        /// Runs the actions in order. When one fails (throws or returns false), the actions already
        /// run are undone, last first, if every action of the manifest can be undone; then a
        /// ManifestException is thrown.
        /// </summary>
        public static void InstallPackage(string packageFile, IDictionary<string, string> environment, bool isPreview)
        {
            Install(packageFile, environment, isPreview, false);
        }

        /// <summary>
        /// Undoes the manifest's actions, last first.
        /// </summary>
        public static void UninstallPackage(string packageFile, IDictionary<string, string> environment, bool isPreview)
        {
            Run(packageFile, environment, isPreview, false, (manifest, context) =>
            {
                var actions = new List<IManifestAction>(manifest.Actions);
                actions.Reverse();
                foreach (IManifestAction action in actions)
                {
                    action.Undo(context);
                }
            });
        }

        /// <summary>
        /// Installs a Smartpoint update package; a full update runs its msi as SmartpointMsiExecute.
        /// </summary>
        public static void InstallUpdate(string packageFile, IDictionary<string, string> environment, Guid updateGuid, bool isFullUpdate)
        {
            MpTracing.TraceInfo("Installing Smartpoint update {0} from {1}", updateGuid, packageFile);
            Install(packageFile, environment, Fenvato.Smartpoint.InstallationData.InstalledData.IsPreview, isFullUpdate);
        }

        private static void Install(string packageFile, IDictionary<string, string> environment, bool isPreview, bool isFullUpdate)
        {
            Run(packageFile, environment, isPreview, isFullUpdate, (manifest, context) =>
            {
                var done = new Stack<IManifestAction>();
                foreach (IManifestAction action in manifest.Actions)
                {
                    try
                    {
                        if (!action.Execute(context))
                        {
                            throw new ManifestException(string.Format(CultureInfo.InvariantCulture, "The action {0} of {1} failed.", action.GetType().Name, manifest.Name));
                        }
                    }
                    catch (Exception ex)
                    {
                        MpTracing.TraceError(ex, "Installing {0} failed", manifest.Name);
                        if (manifest.CanBeUndone)
                        {
                            while (done.Count > 0)
                            {
                                done.Pop().Undo(context);
                            }
                        }

                        if (ex is ManifestException)
                        {
                            throw;
                        }

                        throw new ManifestException(ex.Message, ex);
                    }

                    done.Push(action);
                }
            });
        }

        private static void Run(string packageFile, IDictionary<string, string> environment, bool isPreview, bool isFullUpdate, Action<PackageManifest, PackageManifestContext> run)
        {
            string folder = Path.Combine(Path.GetTempPath(), "Fenvato.Marketplace", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (ZipFile zip = ZipFile.Read(packageFile))
                {
                    zip.ExtractAll(folder, ExtractExistingFileAction.OverwriteSilently);
                }

                PackageManifest manifest = PackageManifestReader.Read(Path.Combine(folder, ManifestExtensions.PackageManifestName), isFullUpdate);
                var context = new PackageManifestContext(folder, isPreview);
                if (environment != null)
                {
                    foreach (var variable in environment)
                    {
                        string value = variable.Value;
                        if (!string.IsNullOrEmpty(value) && !value.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                        {
                            value += Path.DirectorySeparatorChar;
                        }

                        context.Variables[variable.Key] = value;
                    }
                }

                run(manifest, context);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
