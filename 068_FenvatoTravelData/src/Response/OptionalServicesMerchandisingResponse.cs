/*
 * Collects the optional services offered for brands, held in a private list that is exposed only
 * as a read-only view. Unlike the other responses, it can be built empty, and an empty collection
 * passed to the constructor is skipped rather than rejected. Additions go through the two
 * AddBrandOptionalService overloads, which consult the validation helper with a cap of 400 and
 * return its message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Services;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Response
{
    public class OptionalServicesMerchandisingResponse : BaseResponse
    {
        #region Private Fields

        private ReadOnlyCollection<BrandOptionalService> _readOnlyBrandOptionalServices;
        private List<BrandOptionalService> _underlyingBrandOptionalServices;

        #endregion

        #region Private Properties

        /// <summary>
        /// The helper is called with both fields by reference before the writable list is returned
        /// to the constructors and add methods.
        /// </summary>
        private List<BrandOptionalService> UnderlyingBrandOptionalServices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBrandOptionalServices,
                    ref _readOnlyBrandOptionalServices);
                return _underlyingBrandOptionalServices;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Builds a response with no services.
        /// </summary>
        public OptionalServicesMerchandisingResponse()
        {
        }

        public OptionalServicesMerchandisingResponse(BrandOptionalService optionalService)
        {
            Verify.ArgumentIsNotNull("optionalService", optionalService);

            UnderlyingBrandOptionalServices.Add(optionalService);
        }

        /// <summary>
        /// Empty input is accepted and leaves the list empty; only a non-empty collection goes
        /// through the checked batch add.
        /// </summary>
        public OptionalServicesMerchandisingResponse(ICollection<BrandOptionalService> optionalServices)
        {
            Verify.ArgumentIsNotNull("optionalServices", optionalServices);

            if (optionalServices.Count > 0)
            {
                AddBrandOptionalService(optionalServices);
            }
        }

        public ReadOnlyCollection<BrandOptionalService> BrandOptionalServices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBrandOptionalServices,
                    ref _readOnlyBrandOptionalServices);
                return _readOnlyBrandOptionalServices;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the helper's message when the list has no room for one more service; null or
        /// empty means the service was added.
        /// </summary>
        public string AddBrandOptionalService(BrandOptionalService optionalService)
        {
            Verify.ArgumentIsNotNull("optionalService", optionalService);

            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingBrandOptionalServices,
                String.Empty, "BrandOptionalService", 1, 400);

            if (String.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingBrandOptionalServices.Add(optionalService);
            }

            return withinMaximum;
        }

        public string AddBrandOptionalService(ICollection<BrandOptionalService> optionalServices)
        {
            Verify.ArgumentIsNotNull("optionalServices", optionalServices);

            // Counted as one batch, so AddRange adds all of the services or none of them.
            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingBrandOptionalServices,
                String.Empty, "BrandOptionalService", optionalServices.Count,
                400);

            if (String.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingBrandOptionalServices.AddRange(optionalServices);
            }

            return withinMaximum;
        }

        #endregion
    }
}
