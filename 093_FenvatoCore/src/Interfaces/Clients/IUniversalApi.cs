/*
 * Asynchronous hotel API covering search, details, rates, keywords, media and rate rules. Through
 * ISearchParametersService it also parses, updates and validates terminal entries. Unlike the
 * other clients, its methods take the cancellation token first.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces.Models;

namespace Fenvato.Core.Interfaces.Clients
{
    public interface IUniversalApi :  ISearchParametersService
    {
        Task<HotelInfo> GetHotelDetailsAsync(CancellationToken token, IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters);
        Task<HotelInfo> GetHotelRatesAsync(CancellationToken token, IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters, bool isFastLoading);
        /// <summary>
        /// A null last argument binds to this overload, since null cannot convert to bool.
        /// </summary>
        Task<HotelInfo> GetHotelRatesAsync(CancellationToken token, IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters, List<RateReference> rateReferences);
        /// <summary>
        /// Default parameter values are compiled into each call site, so changing them means
        /// rebuilding the callers.
        /// </summary>
        Task<HotelSearchResponseInfo> SearchHotelsAsync(CancellationToken cancellationToken, ISearchParameters searchParameters, INextResultReferenceInfo nextResultsReference = null, bool requstAmenities = true);
        Task<KeywordResponseInfo> GetHotelKeywordsAsync(CancellationToken cancellationToken, IHotelIdentifier hotelIdentifier, KeywordInfo[] keys);
        Task<List<MediaInfo>> GetHotelMediaLinksAsync(CancellationToken cancellationToken, IHotelIdentifier hotelIdentifier, string imageSize = "M");
        Task<List<RateRuleInfo>> GetHotelRateRulesAsync(CancellationToken cancellationToken, IHotelIdentifier hotelIdentifier, string baseRate, string ratePlan, ISearchParameters searchParameters);
    }
}
