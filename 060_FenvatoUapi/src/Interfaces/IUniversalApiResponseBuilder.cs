/*
 * Declares the readers that turn each hotel service response into domain objects, one per response
 * type. The search, details and rules readers also take the search parameters.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Uapi.HotelService;

namespace Fenvato.Uapi.Interfaces
{
    /// <summary>
    /// Reads the hotel service responses into the domain model.
    /// </summary>
    public interface IUniversalApiResponseBuilder
    {
        HotelSearchResponseInfo BaseHotelSearchRspToInfo(BaseHotelSearchRsp baseHotelsResponse, ISearchParameters searchParameters);

        HotelInfo HotelDetailsRspToInfo(HotelDetailsRsp detailsResponse, ISearchParameters searchParameters);

        KeywordResponseInfo HotelKeywordToInfo(HotelKeywordRsp keywordsResponse);

        List<MediaInfo> HotelMediaLinksToInfo(HotelMediaLinksRsp mediaLinksResponse);

        /// <summary>
        /// Takes a rate plan as well as the parameters, as the rules request builder does.
        /// </summary>
        List<RateRuleInfo> HotelRulesToInfo(HotelRulesRsp baseRulesRsp, ISearchParameters searchParameters, string ratePlan);
    }
}
