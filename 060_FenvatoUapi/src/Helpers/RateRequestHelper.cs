/*
 * Fetches hotel rates for one hotel and one set of search parameters, one page per call. Each
 * public method asks the request factory for a request: a default one, one per discount-code
 * chunk, or one from a reference returned with an earlier page. It builds a statistics key from
 * the rate codes involved and sends the request through RetrieveRatePagesAsync. GetHotelInfoPage
 * then attaches a RateReference for the next page when there is one. Request timings by trace id
 * are gathered per statistics key in StatisticDictionary, which is shared by every call on the
 * instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Uapi.HotelService;
using Fenvato.Uapi.Interfaces;

namespace Fenvato.Uapi.Helpers
{
    internal sealed class RateRequestHelper
    {
        private readonly IUapiRequestFactory uapiRequestFactory;
        private readonly IRequestService requestService;
        private readonly IUniversalApiResponseBuilder universalApiResponseBuilder;
        private readonly IHotelIdentifier hotelIdentifier;
        private readonly ISearchParameters searchParameters;
        private const string NoRatesStatisticKey = "No Rates Specified";

        /// <summary>
        /// Keyed by the comma-joined rate codes or NoRatesStatisticKey; each value maps a response
        /// trace id to its round-trip time in milliseconds. It is a concurrent dictionary, so
        /// parallel calls on the same instance can add to it.
        /// </summary>
        private ConcurrentDictionary<string, Dictionary<string, long>> statisticDictionary;
        public ConcurrentDictionary<string, Dictionary<string, long>> StatisticDictionary => statisticDictionary;

        private HotelDetailsMapper hotelDetailsMapper;

        public RateRequestHelper(IUapiRequestFactory uapiRequestFactory,
                                 IRequestService     requestService,
                                 IUniversalApiResponseBuilder universalApiResponseBuilder,
                                 IHotelIdentifier             hotelIdentifier, 
                                 ISearchParameters            searchParameters)
        {
            this.uapiRequestFactory          = uapiRequestFactory;
            this.requestService              = requestService;
            this.universalApiResponseBuilder = universalApiResponseBuilder;
            this.hotelIdentifier             = hotelIdentifier;
            this.searchParameters            = searchParameters;

            statisticDictionary = new ConcurrentDictionary<string, Dictionary<string, long>>();
            hotelDetailsMapper  = new HotelDetailsMapper(this.universalApiResponseBuilder);
        }

        public async Task<HotelInfo> GetRatesByReferenceAsync(CancellationToken token, RateReference reference)
        {
            var request = uapiRequestFactory.GetHotelRatesRequestByRateReference(hotelIdentifier, searchParameters, reference);
            // A reference with codes ["D1","D2"] gives the key "D1,D2"; a null or empty code list
            // gives "No Rates Specified".
            var statisticKey = reference.RateAccessCodeList != null && reference.RateAccessCodeList.Any()
                ? reference.RateAccessCodeList.Join(",")
                : NoRatesStatisticKey;

            var ratePage = await RetrieveRatePagesAsync(token, request, statisticKey);
            return GetHotelInfoPage(searchParameters.Currency, ratePage, reference.RateAccessCodeList);
        }
        
        public async Task<HotelInfo> GetDefaultRatesAsync(CancellationToken token)
        {
            var request = uapiRequestFactory.GetHotelRatesRequestDefault(hotelIdentifier, searchParameters);
            var statisticKey = searchParameters.OtherCodes != null && searchParameters.OtherCodes.Any()
                ? searchParameters.OtherCodes.Select(el => el.Code).ToList().Join(",")
                : NoRatesStatisticKey;

            var ratePage = await RetrieveRatePagesAsync(token, request, statisticKey);
            // An empty code list goes into the next-page reference, so a follow-up
            // GetRatesByReferenceAsync falls back to the no-rates statistics key.
            return GetHotelInfoPage(searchParameters.Currency, ratePage, new List<string>());
        }

        /// <summary>
        /// Retrieves hotel rates by discount codes from the specified chunk.
        /// </summary>
        /// <param name="token">Cancellation token</param>
        /// <param name="discountChunk">Chunk of discount codes</param>
        /// <returns>HotelDetailsInfo</returns>
        public async Task<HotelInfo> GetRatesByDiscountChunkAsync(CancellationToken token, IEnumerable<string> discountChunk)
        {
            List<string> discountCodesChunk = discountChunk.ToList();
            HotelDetailsReq request = uapiRequestFactory.GetHotelRatesRequestByDiscountChunk(hotelIdentifier, searchParameters, discountCodesChunk);

            // The statistics key covers the chunk plus the search's other codes, e.g. chunk
            // [D1,D2] with OtherCodes [X] gives "D1,D2,X". Only the chunk codes are carried into
            // the next-page reference.
            var allRateCodes = new List<string>(discountCodesChunk);
            if (searchParameters.OtherCodes != null)
            {
                allRateCodes.AddRange(searchParameters.OtherCodes.Select(el => el.Code));
            }

            string statisticKey = allRateCodes.Any()
                ? allRateCodes.Join(",")
                : NoRatesStatisticKey;

            var ratePage = await RetrieveRatePagesAsync(token, request, statisticKey);

            return GetHotelInfoPage(searchParameters.Currency, ratePage, discountCodesChunk);
        }

        /// <summary>
        /// Retrieves one page of the hotel rates.
        /// The reference to the rest of the rates is returned when the reply contains a nextResultsReference section.
        /// </summary>
        /// <param name="token">Cancellation token.</param>
        /// <param name="request">Base request.</param>
        /// <param name="statisticKey">Information for the statistics collector. </param>
        /// <returns>The page of the hotel with its rates and the reference to the next page.</returns>
        private async Task<Tuple<HotelInfo, NextResultReferenceInfo>> RetrieveRatePagesAsync(CancellationToken token, HotelDetailsReq request, string statisticKey)
        {
            RateList ratesAccum = new RateList();

            // The trace id recorded in the statistics is the one read back from the response, not
            // this value directly.
            request.TraceId = Guid.NewGuid().ToString();

            HotelDetailsInfo response = await GetRatesWithTracing(request, token, statisticKey);
            var hotelInfo = response.HotelInfo;
            
            // On errors the page is returned as the mapper built it, with no next reference and
            // without the currency filtering below.
            if (hotelInfo.Errors.Any())
            {
                return new Tuple<HotelInfo, NextResultReferenceInfo>(hotelInfo, null);
            }

            // Only rates in the searched currency are kept; if the response has none in it, the
            // page ends with an empty RateList for that currency.
            if (hotelInfo?.RatesByCurrency.TryGetValue(searchParameters.Currency, out var rates) == true)
            {
                ratesAccum.AddRange(rates);
            }

            if (response.NextReference != null)
            {
                // This must be a protection, because some providers return the reference to the same page. This causes endless recursion.
                if (response.NextReference.Value == request.NextResultReference?.Value)
                {
                    response.NextReference = null;
                }
            }

            // Replaces the whole currency map, so rates in any other currency are dropped and, on
            // this path, GetHotelInfoPage finds a non-null entry for the searched currency.
            hotelInfo.RatesByCurrency = new Dictionary<string, RateList>
                                        {
                                            [searchParameters.Currency] = ratesAccum
                                        };

            return new Tuple<HotelInfo, NextResultReferenceInfo>(hotelInfo, response.NextReference);
        }

        /// <summary>
        /// Times one round trip and records it under the statistics key. TryAdd keeps the first
        /// dictionary stored for a key, so a later call with the same key does not overwrite the
        /// earlier timing. A response without a trace id still adds an empty dictionary.
        /// </summary>
        private async Task<HotelDetailsInfo> GetRatesWithTracing(HotelDetailsReq request, CancellationToken token, string statisticKey)
        {
            var rateTraceDictionary = new Dictionary<string, long>();
            var watch = Stopwatch.StartNew();

            HotelDetailsInfo info = await GetHotelDetailsAsyncInternal(request, searchParameters, token);
            watch.Stop();

            if (!string.IsNullOrEmpty(info.TraceId))
            {
                rateTraceDictionary.Add(info.TraceId, watch.ElapsedMilliseconds);
            }
            statisticDictionary.TryAdd(statisticKey, rateTraceDictionary);

            return info;
        }

        private async Task<HotelDetailsInfo> GetHotelDetailsAsyncInternal(HotelDetailsReq request, ISearchParameters parameters, CancellationToken cancellationToken)
        {
            HotelDetailsRsp response = await requestService.HotelDetailsRequestAsync(cancellationToken, request);
            return hotelDetailsMapper.ResponseToHotelDetails(response, parameters);
        }

        /// <summary>
        /// Returns the page's HotelInfo. When there is a next reference, it sets the searched
        /// currency's MoreRatesTokens to a single RateReference holding the next-page value and the
        /// given codes, which GetRatesByReferenceAsync can take to fetch the following page. With
        /// no next reference or no rates entry the info is returned unchanged; a null page gives
        /// null.
        /// </summary>
        private static HotelInfo GetHotelInfoPage(string currency, Tuple<HotelInfo, NextResultReferenceInfo> ratePage, List<string> discountCodes)
        {
            var info = ratePage?.Item1;
            if (info?.RatesByCurrency.TryGetValue(currency, out var currencyRates) == true && currencyRates != null && ratePage.Item2 != null)
            {
                info.RatesByCurrency[currency].MoreRatesTokens =
                    new List<RateReference> {
						new RateReference {
		                    NextResultReference = ratePage.Item2.Value,
		                    RateAccessCodeList  = discountCodes
		                }
	                };
            }

            return info;
        }
    }
}
