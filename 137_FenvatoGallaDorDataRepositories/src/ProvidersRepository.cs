/*
 * Builds one NonHostProviderModel per provider credential reached through the Authorization rows.
 * Each model copies its code from the credential's provider and its shop, price, book and
 * context-sharing flags from that provider's NonHostProviderConfiguration. The content type is
 * read from the NonHostType code of the first vendor of the first configured vendors provider.
 */
using System;
using Fenvato.Smartpoint.Enterprise.Context;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using static Fenvato.Smartpoint.Enterprise.LocalModels.Enums;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

// ReSharper disable once CheckNamespace
namespace Fenvato.GallaDor.Data.Repositories
{
    public class ProvidersRepository : BaseRepository, IProvidersRepository
    {
        /// <summary>Gets the non-host providers.</summary>
        /// <returns>The <see cref="List{NonHostProviderModel}" />.</returns>
        public List<NonHostProviderModel> GetNonHostProviders()
        {
            try
            {
                var result = new List<NonHostProviderModel>();

                // SelectMany flattens credentials from all authorizations, so a credential listed
                // under two authorizations produces two models.
                var providerCredentilsList = context.Authorization.SelectMany(r => r.ProviderCredentials);

                foreach (var providerCredential in providerCredentilsList)
                {
                    var providerModel = new NonHostProviderModel();

                    var nhProvConf = providerCredential.Provider.NonHostProviderConfiguration;

                    // With no configured vendor providers, or no vendors on the first one, the
                    // content type defaults to TravelogueContent.
                    if (!providerCredential.ConfiguredVendorsProvider.Any() ||
                        !providerCredential.ConfiguredVendorsProvider.First().ConfiguredVendors.Any())
                    {
                        providerModel.ContentTpe = NHCProviderContentType.TravelogueContent;
                    }
                    else
                    {
                        // Enum.Parse accepts only an NHCProviderContentType member name, matched
                        // case-sensitively, or a numeric string, and throws on any other code.
                        providerModel.ContentTpe = (NHCProviderContentType)Enum.Parse(typeof(NHCProviderContentType), providerCredential.ConfiguredVendorsProvider.First().ConfiguredVendors.First().Vendor.NonHostType.Code);
                    }

                    providerModel.IsShopEnabled = nhProvConf.IsShopEnabled;
                    providerModel.IsPriceEnabled = nhProvConf.IsPriceEnabled;
                    providerModel.Code = providerCredential.Provider.Code;
                    providerModel.IsBookEnabled = nhProvConf.IsBookEnabled;
                    providerModel.IsContextSharingEnabled = nhProvConf.IsContextSharingEnabled;
                    // Always false here, whatever the provider configuration holds.
                    providerModel.RailContentTab = false;

                    result.Add(providerModel);
                }

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
