/*
 * Static argument checks run before UAPI hotel calls. Each method fails through Guard when a
 * required argument is null, or for strings null or empty, and returns nothing when all checks
 * pass.
 */
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;

namespace Fenvato.Uapi.Helpers
{
    public static class UApiParametersPolicy
    {
        public static void CheckGetHotelDetailsParameters(IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters)
        {
            Guard.ArgumentNull(hotelIdentifier, "hotelIdentifier");
            Guard.ArgumentNull(searchParameters, "searchParameters");

            // Uses <, so only a check-out before check-in fails; the same date for both passes,
            // unlike the rate-rules check.
            Guard.ThrowIf(() => searchParameters.CheckoutDate < searchParameters.CheckinDate,
                          "CheckoutDate", "Check-out date should be greater than check-in");
        }

        /// <summary>
        /// Guarding parameters for GetHotelRateRules call.
        /// </summary>
        /// <param name="hotelIdentifier">Hotel identifier.</param>
        /// <param name="ratePlan">Code of the rate.</param>
        /// <param name="searchParameters">Search parameters.</param>
        public static void CheckGetHotelRateRulesParameters(IHotelIdentifier hotelIdentifier, string ratePlan, ISearchParameters searchParameters)
        {
            Guard.ArgumentNull(hotelIdentifier, "hotelIdentifier");
            Guard.ArgumentNullOrEmpty(ratePlan, "ratePlan");

            // Uses <=, so check-out must be strictly later than check-in; e.g. check-in and
            // check-out on the same date fail here.
            Guard.ThrowIf(() => searchParameters.CheckoutDate <= searchParameters.CheckinDate,
                          "CheckoutDate", "Check-out date should be greater than check-in");
        }

        public static void CheckGetHotelKeywordParameters(IHotelIdentifier hotelIdentifier, KeywordInfo[] keys)
        {
            Guard.ArgumentNull(hotelIdentifier, "hotelIdentifier");
            // Only the array reference is checked; an empty array passes.
            Guard.ArgumentNull(keys, "keys");
        }

        public static void CheckGetHotelMediaLinksParameters(IHotelIdentifier hotelIdentifier, string imageSize)
        {
            Guard.ArgumentNull(hotelIdentifier, "hotelIdentifier");
            Guard.ArgumentNullOrEmpty(imageSize, "imageSize");
        }
    }
}
