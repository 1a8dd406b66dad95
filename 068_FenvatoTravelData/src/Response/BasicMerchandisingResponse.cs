using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Response
{
    /// <summary>
    /// Holds the brand offers returned by the host, capped at 400 brands.
    /// </summary>
    public class BasicMerchandisingResponse : BaseResponse
    {
        private ReadOnlyCollection<Brand> _readOnlyBrands;
        private List<Brand> _underlyingBrands;

        private List<Brand> UnderlyingBrands
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBrands, ref _readOnlyBrands);
                return _underlyingBrands;
            }
        }

        /// <summary>
        /// Creates a new instance of the <c>BasicMerchandisingResponse</c> class.
        /// </summary>
        /// <param name="brand">A granular offer.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument 
        /// is null.</exception>
        public BasicMerchandisingResponse(Brand brand)
        {
            // The single-brand constructor bypasses the cap check; with an empty list one brand
            // always fits.
            Verify.ArgumentIsNotNull("brand", brand);

            UnderlyingBrands.Add(brand);
        }

        /// <summary>
        /// Creates a new instance of the <c>BasicMerchandisingResponse</c> class.
        /// </summary>
        /// <param name="brands">A collection of granular offer.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument 
        /// is null.</exception>
        public BasicMerchandisingResponse(ICollection<Brand> brands)
        {
            // The batch constructor goes through AddBrand; more than 400 brands are rejected
            // with an ArgumentException carrying the error string from AddBrand.
            Verify.ArgumentIsNotNull("brands", brands);

            string strErrorMessage = this.AddBrand(brands);
            if (!string.IsNullOrEmpty(strErrorMessage))
            {
                throw new ArgumentException(strErrorMessage, "brands");
            }
        }

        /// <summary>
        /// Gets the branded fare returned from the host.
        /// </summary>
        /// <value>An <see cref="Brand"/> object.</value>
        public ReadOnlyCollection<Brand> Brands
        {
            get
            {
                // Brands is never null because the list is created on first access, even if the
                // constructor added nothing.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBrands, ref _readOnlyBrands);
                return _readOnlyBrands;
            }
        }

        /// <summary>
        /// Adds the branded fare to this class instance.
        /// </summary>
        /// <param name="brand">An <see cref="Brand"/> object</param>
        /// <returns>An error message if an error occurred adding the branded fare
        /// or string empty if branded fare successfully added.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument is null</exception>
        public string AddBrand(Brand brand)
        {
            Verify.ArgumentIsNotNull("brand", brand);

            // The cap is checked before the add; when the limit is reached the brand is not stored
            // and the message explains why.
            string strErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingBrands, string.Empty,
                                                                                  "Brand",
                                                                                  1, 400);

            if (string.IsNullOrEmpty(strErrorMessage))
            {
                UnderlyingBrands.Add(brand);
            }

            return strErrorMessage;
        }

        /// <summary>
        /// Adds the collection of branded fares to this class instance.
        /// </summary>
        /// <param name="brands">A collection of <see cref="Brand"/> objects</param>
        /// <returns>An error message if an error occurred adding the branded fares
        /// or string empty if branded fare successfully added.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument is null.</exception>
        public string AddBrand(ICollection<Brand> brands)
        {
            Verify.ArgumentIsNotNull("brands", brands);

            // Batch check by Count, so the batch is added all or nothing.
            string strErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingBrands, string.Empty,
                                                                                  "Brand",
                                                                                  brands.Count, 400);

            if (string.IsNullOrEmpty(strErrorMessage))
            {
                UnderlyingBrands.AddRange(brands);
            }

            return strErrorMessage;
        }
    }
}
