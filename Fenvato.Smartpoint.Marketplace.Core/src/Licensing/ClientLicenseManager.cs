using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Marketplace.Common;
using Fenvato.Marketplace.Services.Interface;

namespace Fenvato.Smartpoint.Marketplace.Core.Licensing
{
    /// <summary>
    /// Registry keys (under HKCU and HKLM) that hold the licences of applications, plugins and
    /// Universal Desktop products.
    /// </summary>
    public class ClientLicenseManagerRegPaths
    {
        public string AppLicensesRegKeyPath { get; set; }

        public string PluginLicensesRegKeyPath { get; set; }

        public string UniversalDesktopLicensesRegKeyPath { get; set; }

        internal IEnumerable<string> All
        {
            get
            {
                return new[] { AppLicensesRegKeyPath, PluginLicensesRegKeyPath, UniversalDesktopLicensesRegKeyPath }
                    .Where(p => !string.IsNullOrEmpty(p));
            }
        }
    }

    /// <summary>
    /// An installed product as its licence tells it.
    /// </summary>
    public class ClientProductInfo
    {
        public ClientProductInfo(License license, string registryPath)
        {
            PluginLicense = license;
            RegistryPath = registryPath;
        }

        public License PluginLicense { get; private set; }

        public string RegistryPath { get; private set; }
    }

    /// <summary>
    /// Reads the licences installed on this machine and judges the licences the marketplace sends:
    /// only an enabled licence whose signature checks out is accepted.
    /// </summary>
    public class ClientLicenseManager
    {
        private readonly ClientLicenseManagerRegPaths paths;

        public ClientLicenseManager(ClientLicenseManagerRegPaths paths)
        {
            this.paths = paths;
        }

        /// <summary>
        /// Every licence stored under the configured keys, the current user's first, then the
        /// machine's (a machine key that cannot be opened is skipped).
        /// </summary>
        public IEnumerable<ClientProductInfo> GetInstalledProducts()
        {
            var result = new List<ClientProductInfo>();
            foreach (string path in paths.All)
            {
                foreach (bool useHKLM in new[] { false, true })
                {
                    try
                    {
                        var repository = new LicenseRepository(path, useHKLM);
                        result.AddRange(repository.ReadAllLicenses().Select(l => new ClientProductInfo(l, path)));
                    }
                    catch (Exception ex)
                    {
                        if (!useHKLM)
                        {
                            throw;
                        }

                        MpTracing.TraceWarning("Licences under HKLM\\{0} could not be read: {1}", path, ex.Message);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The version of each installed product, by guid (the highest where a product has several
        /// licences).
        /// </summary>
        public Dictionary<Guid, string> GetInstalledProductVersions()
        {
            return GetInstalledProducts()
                .GroupBy(p => p.PluginLicense.Guid)
                .ToDictionary(g => g.Key, g => g.Max(p => p.PluginLicense.Version).ToString());
        }

        /// <summary>
        /// A licence counts only while it is licensed (License.IsLicensed) and its signature
        /// checks out; a signature that is not even base64 does not.
        /// </summary>
        public static bool IsInForce(License license)
        {
            try
            {
                return license.IsLicensed && license.HasValidSignature;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// The licence the marketplace granted for a package, or null when it refused one: a status
        /// other than Enabled, no licence text, a licence text that cannot be read, a licence for
        /// another product, or one not in force.
        /// </summary>
        public static License ReadGrantedLicense(AppPackageInfo package)
        {
            if (package.LicenseStatus != LicenseInfoStatus.Enabled || string.IsNullOrEmpty(package.License))
            {
                MpTracing.TraceWarning("The marketplace refused a licence for {0} ({1}).", package.Guid, package.LicenseStatus);
                return null;
            }

            License license;
            bool valid;
            try
            {
                license = License.FromXml(package.License);
                valid = license.Guid == package.Guid && IsInForce(license);
            }
            catch (Exception ex)
            {
                MpTracing.TraceError(ex, "The licence sent for {0} cannot be read", package.Guid);
                valid = false;
                license = null;
            }

            if (!valid)
            {
                MpTracing.TraceWarning("The licence sent for {0} does not have a valid signature; it is refused.", package.Guid);
                return null;
            }

            return license;
        }
    }
}
