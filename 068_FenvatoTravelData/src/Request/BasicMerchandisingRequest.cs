/*
 * Keeps the brand id strings for a merchandising request in a private list and shows them to
 * callers only through a read-only collection. Both the private list accessor and the public
 * property call the shared helper first, so either can be used before the other. Each add checks
 * the count being added against a ceiling of 400 and adds only when the helper returns an empty
 * message. The add methods return that message to the caller, while the collection constructor
 * turns it into an exception.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Request
{
    public class BasicMerchandisingRequest : BaseRequest
    {
        #region Private Field Members
        private ReadOnlyCollection<string> _readOnlyBrandIds;
        private List<string> _underlyingBrandIds;
        #endregion

        #region Underlying Property Members
        private List<string> UnderlyingBrandIds
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBrandIds, ref _readOnlyBrandIds);
                return _underlyingBrandIds;
            }
        }
        #endregion

        #region Constructors
        public BasicMerchandisingRequest(string brandId)
        {
            // Checked here because this path adds straight to the list and skips the count check;
            // the list is new, so one id fits.
            Verify.ArgumentIsNotNullOrEmpty("brandId", brandId);
            UnderlyingBrandIds.Add(brandId);
        }

        public BasicMerchandisingRequest(ICollection<string> brandIds)
        {
            Verify.ArgumentIsNotNull("brandIds", brandIds);
            // Reuses the batch add so the constructor keeps the same 400 ceiling as later
            // additions.
            string validationResult = AddBrandId(brandIds);
            if (!string.IsNullOrEmpty(validationResult))
            {
                throw new System.ArgumentException(validationResult);
            }
        }
        #endregion

        #region Read-Only Properties

        /// <summary>
        /// Required - Provides specific brand ids as retrieved from a AncillaryShop operation (Baggage,Meals,Lounges,SeatSelection) .
        /// </summary>
        public ReadOnlyCollection<string> BrandIds
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBrandIds, ref _readOnlyBrandIds);
                return _readOnlyBrandIds;
            }
        }

        #endregion

        #region Add Methods
        /// <summary>
        /// Adds a Brand Id to BrandIds.
        /// </summary>
        /// <param name="brandId">The BrandId from AncillaryShop operation to add to BrandIds.</param>
        /// <returns>String</returns>
        public string AddBrandId(string brandId)
        {
            Verify.ArgumentIsNotNullOrEmpty("brandId", brandId);

            // Passes 1 as the number of items about to be added; any non-empty result leaves the
            // list unchanged.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingBrandIds, string.Empty, "BrandId", 1, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingBrandIds.Add(brandId);
            }

            return errorMessage;
        }

        /// <summary>
        /// Overloaded version of AddBrandId which accepts multiple parameters.
        /// </summary>
        /// <param name="brandIds">Collection of BrandIds retrieved from AncillaryShop to add to BrandIds.</param>
        /// <returns>String</returns>
        public string AddBrandId(ICollection<string> brandIds)
        {
            Verify.ArgumentIsNotNull("brandIds", brandIds);

            // The whole batch size goes to the check, so a batch is added completely or not at
            // all.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(UnderlyingBrandIds, string.Empty, "BrandId", brandIds.Count, 400);
            if (string.IsNullOrEmpty(validationResult))
            {
                // Entries go in as given, with no per-entry null or empty check like the single-id
                // overload has.
                UnderlyingBrandIds.AddRange(brandIds);
            }
            return validationResult;
        }

        #endregion

    }
}
