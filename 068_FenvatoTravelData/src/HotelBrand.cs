/*
 * Builds a read-only list of brand and chain code pairs from CacheHelper's brand associations the
 * first time HotellAllBrands is read, then reuses that list.
 */
using System.Collections.ObjectModel;
using Fenvato.TravelData.Cache;
using System.Linq;
using M = Fenvato.TravelData.Cache.CacheDataset;

    namespace Fenvato.TravelData
    {
        public class HotelBrand
        {
            /// <summary>
            /// Null until HotellAllBrands is first read; after that, every read returns this same
            /// collection.
            /// </summary>
            private static ReadOnlyCollection<HotelBrand> _hotelAllBrandsCollection;

            /// <summary>
            /// Hotel Brand code
            /// </summary>
            public string BrandCode { get; set; }

        /// <summary>
        /// Hotel Brand description
        /// </summary>
        public string Description
        {
            // Example: brand "AB" in chain "XY" reads "AB - XY".
            get { return $"{BrandCode} - {ChainCode}"; }
        }

        /// <summary>
        /// Hotel Chain code
        /// </summary>
        public string ChainCode { get; set; }        

        public static ReadOnlyCollection<HotelBrand> HotellAllBrands
        {
            get
            {
                if (_hotelAllBrandsCollection == null)
                {
                    var brandAssociation = CacheHelper.GetallBrandAssociation();

                    // Rows keep their source order with no filtering or sorting. An empty source
                    // still yields a non-null empty list, which is cached like any other.
                    _hotelAllBrandsCollection = new ReadOnlyCollection<HotelBrand>(brandAssociation.Select(
                    row =>
                    new HotelBrand()
                    {
                            BrandCode = row.BrandCode,
                            ChainCode = row.ChainCode
                    }).ToList());
                }

                return _hotelAllBrandsCollection;
            }
        }
    }
}
