using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using Fenvato.Marketplace.ClientLibrary.MPCallbackHome;
using Fenvato.Marketplace.Common;
using Fenvato.Marketplace.Services.Interface;
using Fenvato.Marketplace.Services.StandIn;
using Fenvato.Smartpoint.Marketplace.Core.Dispatchers;
using Fenvato.Smartpoint.Marketplace.Core.Helpers;
using Fenvato.Smartpoint.Marketplace.Core.Licensing;
using Fenvato.Smartpoint.Marketplace.Core.PackageCache;
using Fenvato.Smartpoint.Marketplace.Core.Viewmodels;
using Microsoft.Win32;
using Xunit;

namespace Fenvato.Tests.Marketplace
{
    public class LicenceRefusalTests : IDisposable
    {
        private static readonly Guid ProductGuid = new Guid("0B8E7F21-5C3D-4A6B-9E1F-665544332211");

        /// <summary>
        /// A fresh key per test instance keeps licences from one run out of another.
        /// </summary>
        private readonly string registryPath = "Software\\Fenvato.Tests\\Marketplace\\" + Guid.NewGuid().ToString("N");
        private readonly string folder = Path.Combine(Path.GetTempPath(), "marketplace-" + Guid.NewGuid().ToString("N"));
        private readonly MarketplaceServiceStandIn marketplace = new MarketplaceServiceStandIn();

        public void Dispose()
        {
            marketplace.Dispose();
            // Passing false means no exception is thrown when the key was never created.
            Registry.CurrentUser.DeleteSubKeyTree(registryPath, false);
            if (Directory.Exists(folder))
            {
                // The folder is only deleted if the package cache created it, so cleanup also
                // works when nothing was written there.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void The_marketplace_refuses_the_licence_of_the_installed_product_and_no_package_is_offered()
        {
            new LicenseRepository(registryPath).Save(new License
            {
                Guid = ProductGuid, Name = "Demo", Metadata = "demo", Platform = "Smartpoint",
                Version = new Version(1, 0, 0, 0), Mode = LicenseMode.Seat, Signature = Convert.ToBase64String(new byte[128])
            });
            var licenseManager = new ClientLicenseManager(new ClientLicenseManagerRegPaths { PluginLicensesRegKeyPath = registryPath });
            var mainViewModel = new MainViewModel { LoginAs = new UserModel { UserId = "agent1" } };
            var offered = new List<PluginsPackageModel>();
            Exception error = null;
            var dispatcher = new CallBackHomeDispatcher(60000, mainViewModel, null, "unused.config", licenseManager)
                .WithSuccesfulHandler(response => offered.AddRange(
                    new PluginsUpdateResponseHelper(new PluginsPackageCache(folder), null, mainViewModel, marketplace.BaseUrl + "Package/")
                        .ProcessUpdatedPackages(response.AppPackages, response.PushUpdates)))
                .WithErrorHandler(ex => error = ex);

            // The handlers are attached before this call because the result comes back only
            // through them.
            dispatcher.CallBackHome(new CallBackHomeServiceClient(new BasicHttpBinding(), new EndpointAddress(marketplace.CallBackHomeUrl)));

            Assert.Null(error);
            var request = Assert.Single(marketplace.Requests);
            Assert.Equal("agent1", request.UserId);
            // The installed-products map is keyed by the product GUID, with the version saved in
            // the licence as the value.
            Assert.Equal("1.0.0.0", request.InstalledProducts[ProductGuid]);
            Assert.Empty(offered);
            Assert.Empty(mainViewModel.AvailablePackages);
        }

        [Fact]
        public void A_licence_whose_signature_does_not_verify_is_refused()
        {
            // With an expiry far in the future, expiry cannot be the reason for refusal; only the
            // signature can.
            var forged = new License { Guid = ProductGuid, Name = "Demo", Mode = LicenseMode.Seat, ExpirationDate = new DateTime(2999, 1, 1) };
            forged.Signature = Convert.ToBase64String(new byte[128]);

            License granted = ClientLicenseManager.ReadGrantedLicense(new AppPackageInfo
            {
                Guid = ProductGuid,
                Version = "1.0.0.0",
                LicenseStatus = LicenseInfoStatus.Enabled,
                License = forged.ToXml()
            });

            Assert.Null(granted);
        }
    }
}
