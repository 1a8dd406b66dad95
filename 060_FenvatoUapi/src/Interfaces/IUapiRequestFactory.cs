/*
 * Declares the builders for every hotel service request. Each request built here is sent by the
 * IRequestService call that takes its type, and that call's response is read by the
 * IUniversalApiResponseBuilder method taking the matching response type.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Uapi.HotelService;

namespace Fenvato.Uapi.Interfaces
{
    /// <summary>
    /// Builds the hotel service requests from the search parameters.
    /// </summary>
    public interface IUapiRequestFactory
    {
        HotelDetailsReq GetHotelDetailsRequest(IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters);

        /// <summary>
        /// Rate requests reuse HotelDetailsReq, so the three rate builders and the details builder
        /// all go through HotelDetailsRequestAsync.
        /// </summary>
        HotelDetailsReq GetHotelRatesRequestDefault(IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters);

        HotelDetailsReq GetHotelRatesRequestByDiscountChunk(IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters, List<string> discountCodesChunk);

        HotelDetailsReq GetHotelRatesRequestByRateReference(IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters, RateReference reference);

        HotelKeywordReq GetHotelKeywordRequest(IHotelIdentifier hotelIdentifier, KeywordInfo[] keys);

        HotelMediaLinksReq GetHotelMediaLinksRequest(IHotelIdentifier hotelIdentifier, string imageSize);

        /// <summary>
        /// HotelRulesToInfo also takes a rate plan alongside the rules response.
        /// </summary>
        HotelRulesReq GetHotelRulesRequest(IHotelIdentifier hotelIdentifier, string baseRate, string ratePlan, ISearchParameters searchParameters);

        HotelSearchAvailabilityReq GetHotelSearchAvailabilityRequest(ISearchParameters searchParameters, INextResultReferenceInfo nextResultsReference, bool requestAmenities);
    }
}
