/*
 * Exposes currency and hotel brand reference lists, each built on first read from the static
 * TravelData collections and cached in a field, so later reads return the same object. Brands are
 * regrouped under parent brand codes, reduced to one entry per description, and given a brand name
 * and a vendor chain name.
 */
namespace Fenvato.SmartpointClient.Services
{
    using System.Collections.Generic;
    using System.Linq;
    using Core.Domain;
    using Core.Helpers;
    using Core.Interfaces;
    using TravelData;

    /// <summary>
    ///     Provides references to currency info etc.
    /// </summary>
    public class SmartpointReferencesProvider : IReferencesProvider
    {
        #region Fields

        private List<CurrencyInfo> allCurrencies;

        private Dictionary<string, List<HotelBrandInfo>> allBrands;
        #endregion

        #region Public Properties

        /// <summary>
        /// The ??= builds the list only while the cache is null, projecting every currency into a
        /// CurrencyInfo once.
        /// </summary>
        public List<CurrencyInfo> Currencies => this.allCurrencies ??= Currency.AllCurrencies
            .Select(c => new CurrencyInfo(c.Code, c.DecimalDigits, c.Description, c.IsCodeHidden, c.Name)).ToList();


        /// <summary>
        ///     Gets the brands.
        /// </summary>
        public Dictionary<string, List<HotelBrandInfo>> Brands
        {
            get
            {
                if (this.allBrands != null)
                {
                    return this.allBrands;
                }

                var allBrandsSp = HotelBrand.HotellAllBrands;
                // Keyed by vendor code so each brand's chain code can be matched below;
                // ToDictionary throws ArgumentException if two vendors share a code.
                var hotelAllVendors = HotelVendor.AllHotelVendors.ToDictionary(v => v.Code);

                // Built eagerly from the original brand codes, before the parent-code rewrite
                // below changes them, and handed to the helper as the brand-to-chains map.
                var allBrandsWithChains = allBrandsSp
                    .GroupBy(x => x.BrandCode)
                    .ToDictionary(x => x.Key, grouping => grouping.Select(x => x.ChainCode));

                var uniqueBrands = allBrandsSp
                    .Select(brand =>
                    {
                        // Overwrites BrandCode on the brand object itself as the query is
                        // enumerated, so the later GroupBy on BrandCode groups under parent codes.
                        brand.BrandCode = VendorInfoHelper.GetParentBrandCode(brand.BrandCode, allBrandsWithChains);
                        return brand;
                    }).GroupBy(x => x.Description)
                    .Select(x => x.First())
                    .GroupBy(x => x.BrandCode)
                    .ToDictionary(x => x.Key);

                this.allBrands = uniqueBrands.ToDictionary(
                    x => x.Key,
                    grouping => grouping.Value.Select(
                        x =>
                        {
                            var chainName = VendorInfoHelper.GetBrandNameByCode(x.BrandCode);
                            var infoFromSP = new HotelBrandInfo
                                       {
                                           BrandCode = x.BrandCode,
                                           ChainCode = x.ChainCode,
                                           BrandName = chainName,
                                       };
                            
                            if (hotelAllVendors.TryGetValue(x.ChainCode, out var vendorInfo))
                            {
                                infoFromSP.ChainName = vendorInfo.ShortName;

                                // Falls back to the vendor's full name when its short name is
                                // blank; a chain code with no matching vendor leaves ChainName
                                // unset.
                                if (string.IsNullOrWhiteSpace(infoFromSP.ChainName))
                                {
                                    infoFromSP.ChainName = vendorInfo.Name;
                                }
                            }

                            return infoFromSP;
                        }).ToList());

                return this.allBrands;
            }
        }

        #endregion
    }
}
