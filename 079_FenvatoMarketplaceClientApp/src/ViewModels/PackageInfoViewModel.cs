/*
 * Flattens a licensed product's plugin license into display properties for the installed products
 * view, turning the version and license mode into strings.
 */
using Fenvato.Smartpoint.Marketplace.Core.Licensing;
using System;

namespace Fenvato.Marketplace.Client.App.ViewModels
{
    public class PackageInfoViewModel
    {
        public DateTime? ExpirationDate
        {
            get;
            private set;
        }
        public string Name
        {
            get;
            private set;
        }
        public string Platform
        {
            get;
            private set;
        }
        public string InstalledVersion
        {
            get;
            private set;
        }

        public string AvailableVersion
        {
            get;
            private set;
        }
        public string LicenseMode
        {
            get;
            private set;
        }
        public bool CanBeDowloaded
        {
            get;
            set;
        }
        public string Supplier
        {
            get;
            private set;
        }

        /// <summary>
        /// Copies only license data. Supplier is set to null, an empty Name becomes null, and
        /// AvailableVersion and CanBeDowloaded keep their defaults of null and false.
        /// </summary>
        public PackageInfoViewModel(ClientProductInfo product)
        {
            Supplier = null;

            ExpirationDate = product.PluginLicense.ExpirationDate;
            Name = !string.IsNullOrEmpty(product.PluginLicense.Name) ? product.PluginLicense.Name : null;
            Platform = product.PluginLicense.Platform;
            InstalledVersion = product.PluginLicense.Version.ToString();
            LicenseMode = product.PluginLicense.Mode.ToString();
        }
    }
}
