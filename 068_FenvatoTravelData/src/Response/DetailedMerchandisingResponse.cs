/*
 * Holds the brands returned in a merchandising response, kept in a private list that callers reach
 * only through a read-only view. Constructors and both AddBrand overloads write to that list
 * through the private accessor. Each add first asks the validation helper whether the list may
 * grow, with a cap of 400.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Response
{
    public class DetailedMerchandisingResponse : BaseResponse
    {
        #region Private Fields

        /// <summary>
        /// Private list and its read-only view; the pair is only ever passed together to the common
        /// helper, and code reads them through the two properties below.
        /// </summary>
        private ReadOnlyCollection<Brand> _readOnlyBrands;
        private List<Brand> _underlyingBrands;

        #endregion

        #region Private Properties

        private List<Brand> UnderlyingBrands
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBrands, ref _readOnlyBrands);
                return _underlyingBrands;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The single-brand form checks only for null and then adds the brand without calling the
        /// size check.
        /// </summary>
        public DetailedMerchandisingResponse(Brand brand)
        {
            Verify.ArgumentIsNotNull("brand", brand);

            UnderlyingBrands.Add(brand);
        }

        public DetailedMerchandisingResponse(ICollection<Brand> brands)
        {
            Verify.ArgumentIsNotNull("brands", brands);

            // A rejected batch throws with the message from AddBrand.
            string withinMaximum = AddBrand(brands);
            if (!String.IsNullOrEmpty(withinMaximum))
            {
                throw new ArgumentException(withinMaximum, "brands");
            }
        }

        public ReadOnlyCollection<Brand> Brands
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBrands, ref _readOnlyBrands);
                return _readOnlyBrands;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the helper's result: null or empty means the brand was added, and any other text
        /// is a message, with the brand left out.
        /// </summary>
        public string AddBrand(Brand brand)
        {
            Verify.ArgumentIsNotNull("brand", brand);

            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingBrands, String.Empty,
                "Brand", 1, 400);

            if (String.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingBrands.Add(brand);
            }

            return withinMaximum;
        }

        public string AddBrand(ICollection<Brand> brands)
        {
            Verify.ArgumentIsNotNull("brands", brands);

            // The batch is checked once using its full count, so AddRange either stores every
            // brand or none of them.
            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingBrands, String.Empty,
                "Brand", brands.Count, 400);

            if (String.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingBrands.AddRange(brands);
            }

            return withinMaximum;
        }

        #endregion
    }
}
