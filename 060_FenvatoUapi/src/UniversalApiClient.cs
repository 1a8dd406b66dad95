/*
 * Serves hotel search, details, keyword, media, rule and rate lookups over uAPI, and parses
 * terminal entries into search parameters with a fixed parser. Each lookup validates its input,
 * has uapiRequestFactory build a request, sends it through requestService and maps the reply with
 * the response builder or details mapper. Rate loading fans out one request per discount-code
 * chunk and merges the results into one shared HotelInfo under a lock through MergeNewRates and
 * RatesMerger. In fast-loading mode it may return after a fixed timeout with the currency's rates
 * cleared and flagged as still loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Clients;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Services.SearchParser;

using Fenvato.Uapi.Helpers;
using Fenvato.Uapi.HotelService;
using Fenvato.Uapi.Interfaces;

namespace Fenvato.Uapi
{
    /// <summary>
    /// Universal Apu Client.
    /// </summary>
    public class UniversalApiClient : IUniversalApi, ISearchParametersService
    {
        /// <summary>
        /// This field, universalApiResponseBuilder and uapiRequestFactory are optional constructor
        /// arguments. Every lookup method uses at least one of the three, so they must be supplied
        /// for anything beyond parsing.
        /// </summary>
        private readonly IRequestService requestService;
        private readonly IUniversalApiResponseBuilder universalApiResponseBuilder;

        private readonly IUapiRequestFactory uapiRequestFactory;

        private readonly IHotelDetailsMapper hotelDetailsMapper;

        private readonly ILaunchParametersService launchParametersService;

        // Logger.
        private readonly ILoggingService loggingService;

        /// <summary>
        /// Not injected: the constructor always creates a HotelSearchParser1GV with the logging
        /// service, and parsing, updating and validating all go through it.
        /// </summary>
        private readonly IHotelSearchParser parser;

        /// <summary>
        /// Milliseconds the fast-loading rate path waits before cutting off chunks still in flight.
        /// </summary>
        private readonly int fastLoadingTimeoutMs = 2000;

        /// <summary>
        /// UniversalApiClient constructor.
        /// </summary>
        /// <param name="loggingService">Logging Service.</param>
        /// <param name="launchParametersService">Launch parameters service.</param>
        /// <param name="hotelDetailsMapper">Hotel details mapper.</param>
        /// <param name="requestService">Uapi requests runner.</param>
        /// <param name="uapiRequestFactory">Uapi requests builder.</param>
        /// <param name="responseBuilder">Uapi responses builder.</param>
        public UniversalApiClient(
            ILoggingService loggingService,
            ILaunchParametersService launchParametersService,
            IHotelDetailsMapper hotelDetailsMapper,
            IRequestService requestService = null,
            IUapiRequestFactory uapiRequestFactory = null,
            IUniversalApiResponseBuilder responseBuilder = null)
        {
            this.loggingService = loggingService;
            this.launchParametersService = launchParametersService;
            this.requestService = requestService;
            this.uapiRequestFactory = uapiRequestFactory;
            this.universalApiResponseBuilder = responseBuilder;
            this.hotelDetailsMapper = hotelDetailsMapper;
            this.parser = new Fenvato.Core.Services.SearchParser.Elsavan.HotelSearchParser1GV(this.loggingService);
        }

        public ISearchParameters ParseTerminalEntry(string terminalEntry)
        {
            loggingService.LogInfo();
            return this.parser.ParseCommand(terminalEntry);
        }

        public void UpdateParameters(ISearchParameters parameters, string terminalEntry)
        {
            loggingService.LogInfo();
            parser.UpdateParameters(parameters, terminalEntry);
        }

        public bool ValidateParameters(string terminalEntry, out string validationMessage)
        {
            loggingService.LogInfo();
            // An entry is valid when it parses; the parser's error is the validation message.
            try
            {
                // The parsed parameters are discarded; only whether parsing throws matters here.
                parser.ParseCommand(terminalEntry);
                validationMessage = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                validationMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Gets the detailed hotel info asynchronous.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        /// <param name="hotelIdentifier">The hotel identifier.</param>
        /// <param name="searchParameters">The search parameters.</param>
        /// <returns>HotelInfo.</returns>
        public async Task<HotelInfo> GetHotelDetailsAsync(CancellationToken token, IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters)
        {
            loggingService.LogInfo();
            UApiParametersPolicy.CheckGetHotelDetailsParameters(hotelIdentifier, searchParameters);

            var uapiRequest = uapiRequestFactory.GetHotelDetailsRequest(hotelIdentifier, searchParameters);

            // The mapper's NextReference and TraceId are dropped; only the hotel info is returned.
            return (await GetHotelDetailsAsyncInternal(uapiRequest, searchParameters, token)).HotelInfo;
        }


        /// <summary>
        /// Gets the hotel rates asynchronous.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        /// <param name="hotelIdentifier">The hotel identifier.</param>
        /// <param name="searchParameters">The search parameters.</param>
        /// <param name="isFastLoading">Sets if needed to use fast loading proceeding. If true, method returns after a short timeout even if not all rates are loaded.</param>
        /// <returns>HotelRatesTrackingInfo.</returns>
        public async Task<HotelInfo> GetHotelRatesAsync(CancellationToken token, IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters, bool isFastLoading)
        {
            loggingService.LogInfo();
            UApiParametersPolicy.CheckGetHotelDetailsParameters(hotelIdentifier, searchParameters);

            // A new helper is created for each call, and its StatisticDictionary is copied into
            // the result at the end.
            var ratesRequestHelper = new RateRequestHelper(uapiRequestFactory, requestService, universalApiResponseBuilder, hotelIdentifier, searchParameters);

            // Shared accumulator that the default load, every chunk continuation and the timeout
            // all read and reassign. MergeNewRates may return a different object, so each merge
            // stores its return value.
            var hotelInfoWithRates = new HotelInfo();

            var discountCodes = DiscountCodesProvider.GetDiscountCodes(searchParameters, hotelIdentifier.HotelChain);

            var discountMasterCodes = DiscountCodesProvider.GetDiscountMasterCodes(searchParameters);
            // Default rates are requested only when there are no discount or master codes, and
            // they are awaited before any chunk request starts.
            if (discountCodes.Count == 0 && discountMasterCodes.Count == 0)
            {
                var hotelInfo = await ratesRequestHelper.GetDefaultRatesAsync(token);
                hotelInfoWithRates = MergeNewRates(searchParameters, hotelInfo, hotelInfoWithRates);
            }

            // Chunk size for discount codes: GdsProvider "1P" gives 3, and any other value gives
            // 4.
            var maxDiscountGroupSize = launchParametersService.LaunchParameters.GdsProvider == "1P"
                ? 3
                : 4;
            // Duplicate codes are removed first. Discount-code chunks come first, then master
            // codes partitioned with size 1, and each chunk becomes one rate request below.
            var discountChunks = discountCodes
                .Distinct()
                .Partition(maxDiscountGroupSize)
                .ToList();
            discountChunks.AddRange(discountMasterCodes
                .Distinct()
                .Partition(1)
                .ToList());

            // Guards hotelInfoWithRates and loadedChunks between the chunk continuations and the
            // timeout, which may run concurrently on pool threads.
            var sync = new object();
            var loadedChunks = 0;
            var ratesRequestTasks = discountChunks
                .Select(discountChunk => ratesRequestHelper.GetRatesByDiscountChunkAsync(token, discountChunk)
                        .ContinueWith(ratesResult =>
                            {
                                lock (sync)
                                {
                                    // Counts the chunk even if its results end up not merged, so
                                    // the timeout compares finished requests rather than merged
                                    // ones.
                                    Interlocked.Increment(ref loadedChunks);
                                    hotelInfoWithRates.RatesByCurrency.TryGetValue(searchParameters.Currency, out var presentRates);
                                    // Once the timeout has flagged the currency's list as still
                                    // loading, later chunk results are skipped, so the cleared
                                    // list stays empty.
                                    if (presentRates?.HasRatesForLoading != true)
                                    {
                                        // Reading Result of a faulted chunk request throws inside
                                        // this continuation, which faults it and, through it, the
                                        // wait below.
                                        hotelInfoWithRates = MergeNewRates(searchParameters, ratesResult.Result, hotelInfoWithRates);
                                    }
                                }
                            }, token))
                .ToList();

            if (isFastLoading)
            {
                // Runs once the delay ends. Cancelling token cancels both the delay and this
                // continuation.
                var timeoutTask = Task.Delay(fastLoadingTimeoutMs, token).ContinueWith(_ =>
                {
                    lock (sync)
                    {
                        var present = loadedChunks;
                        // Ensures a rate list exists for the search currency, so the flag can be
                        // set even when no chunk has merged yet.
                        if (!hotelInfoWithRates.RatesByCurrency.TryGetValue(searchParameters.Currency, out var rateList))
                        {
                            rateList = new RateList();
                            hotelInfoWithRates.RatesByCurrency[searchParameters.Currency] = rateList;
                        }

                        // Partial results are discarded rather than returned. Example: with 3
                        // chunks and 2 finished at 2000 ms, the list is cleared and
                        // HasRatesForLoading is set; if all 3 have finished, the list is left as
                        // merged.
                        if (present < discountChunks.Count)
                        {
                            rateList.HasRatesForLoading = true;
                            rateList.Clear();
                        }
                    }
                }, token);

                // WhenAny yields whichever task finishes first, and the second await rethrows that
                // task's fault or cancellation. Chunk requests still running keep going after this
                // returns, but their continuations skip merging once the list is flagged.
                await await Task.WhenAny(timeoutTask, Task.WhenAll(ratesRequestTasks));
            }
            else
            {
                // Without fast loading, this waits for every chunk continuation, so any failed
                // chunk fails the whole call.
                await Task.WhenAll(ratesRequestTasks);
            }

            // The statistics are copied into a new outer dictionary; the inner dictionaries are
            // shared with the helper.
            var result = new HotelRatesTrackingInfo(hotelInfoWithRates)
            {
                RatesRetrieveStatistic = ratesRequestHelper
                    .StatisticDictionary
                    .ToDictionary(i => i.Key, i => i.Value)
            };
            // Falls back to the requested identifier when the merged result has no chain code or
            // hotel id.
            result.HotelChainCode = result.HotelChainCode ?? hotelIdentifier.HotelChain;
            result.HotelId = result.HotelId ?? hotelIdentifier.PropertyIdentifier;
            return result;
        }

        /// <summary>
        /// Gets the hotel rates asynchronous.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        /// <param name="hotelIdentifier">The hotel identifier.</param>
        /// <param name="searchParameters">The search parameters.</param>
        /// <param name="rateReferences">The rate references.</param>
        /// <returns>The Hotel Rates Info</returns>
        public async Task<HotelInfo> GetHotelRatesAsync(CancellationToken token, IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters, List<RateReference> rateReferences)
        {
            loggingService.LogInfo();
            UApiParametersPolicy.CheckGetHotelDetailsParameters(hotelIdentifier, searchParameters);

            var hotelInfoWithRates = new HotelInfo();
            var ratesRequestHelper = new RateRequestHelper(uapiRequestFactory, requestService, universalApiResponseBuilder, hotelIdentifier, searchParameters);
            // References are loaded one at a time in list order, and each is merged before the
            // next request. An empty list returns an info built from a blank HotelInfo. Unlike the
            // chunked overload, chain code and hotel id get no fallback here.
            foreach (var rateRef in rateReferences)
            {
                var hotelInfo = await ratesRequestHelper.GetRatesByReferenceAsync(token, rateRef);
                hotelInfoWithRates = MergeNewRates(searchParameters, hotelInfo, hotelInfoWithRates);
            }

            return new HotelRatesTrackingInfo(hotelInfoWithRates)
            {
                RatesRetrieveStatistic = ratesRequestHelper
                    .StatisticDictionary
                    .ToDictionary(i => i.Key, i => i.Value)
            };
        }



        /// <summary>
        /// Search hotels over uAPI.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="searchParameters">The search parameters.</param>
        /// <param name="nextResultsReference">A reference to next hotel search results.</param>
        /// <param name="requestAmenities">True if need amenities</param>
        /// <returns>Hotel search results transformed into <see cref="HotelSearchResponseInfo"/>.</returns>
        public async Task<HotelSearchResponseInfo> SearchHotelsAsync(
            CancellationToken cancellationToken,
            ISearchParameters searchParameters,
            INextResultReferenceInfo nextResultsReference = null,
            bool requestAmenities = true)
        {
            loggingService.LogInfo();
            Guard.ArgumentNull(searchParameters, nameof(searchParameters));
            var request = uapiRequestFactory.GetHotelSearchAvailabilityRequest(searchParameters, nextResultsReference, requestAmenities);
            var response = await requestService.HotelSearchAvailabilityRequestAsync(cancellationToken, request);
            return universalApiResponseBuilder.BaseHotelSearchRspToInfo(response, searchParameters);
        }

        /// <summary>
        /// Method asynchronously loads hotel keywords.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="hotelIdentifier">The hotel identifier.</param>
        /// <param name="keys">The keys of hotel keyword.</param>
        /// <returns>The Keyword Response Info.</returns>
        public async Task<KeywordResponseInfo> GetHotelKeywordsAsync(
            CancellationToken cancellationToken,
            IHotelIdentifier hotelIdentifier,
            KeywordInfo[] keys)
        {
            loggingService.LogInfo();
            UApiParametersPolicy.CheckGetHotelKeywordParameters(hotelIdentifier, keys);

            var request = uapiRequestFactory.GetHotelKeywordRequest(hotelIdentifier, keys);

            var hotelKeywordResponse = await requestService.HotelKeywordRequestAsync(cancellationToken, request);

            return universalApiResponseBuilder.HotelKeywordToInfo(hotelKeywordResponse);
        }

        public async Task<List<MediaInfo>> GetHotelMediaLinksAsync(CancellationToken cancellationToken, IHotelIdentifier hotelIdentifier, string imageSize = "O")
        {
            loggingService.LogInfo();
            UApiParametersPolicy.CheckGetHotelMediaLinksParameters(hotelIdentifier, imageSize);

            var request = uapiRequestFactory.GetHotelMediaLinksRequest(hotelIdentifier, imageSize);

            // Mapping runs in a continuation. If the request fails, t.Result throws an
            // AggregateException wrapping the error, and that wrapper, not the original error, is
            // what the await rethrows. A cancelled token cancels the continuation instead.
            return await requestService.HotelMediaLinksRequestAsync(cancellationToken, request)
                .ContinueWith(t => universalApiResponseBuilder.HotelMediaLinksToInfo(t.Result), cancellationToken);
        }

        public async Task<List<RateRuleInfo>> GetHotelRateRulesAsync(CancellationToken cancellationToken, IHotelIdentifier hotelIdentifier, string baseRate, string ratePlan, ISearchParameters searchParameters)
        {
            loggingService.LogInfo();
            UApiParametersPolicy.CheckGetHotelRateRulesParameters(hotelIdentifier, ratePlan, searchParameters);

            // A null base rate is sent as an empty string. ratePlan and searchParameters are
            // checked by the policy call above instead.
            if (baseRate == null)
                baseRate = string.Empty;

            var request = uapiRequestFactory.GetHotelRulesRequest(hotelIdentifier, baseRate, ratePlan, searchParameters);

            var response = await requestService.HotelRulesRequestAsync(cancellationToken, request);

            return universalApiResponseBuilder.HotelRulesToInfo(response, searchParameters, ratePlan);
        }

        /// <summary>
        /// Folds moreInfo into the accumulated hotelInfo for the search currency only. It returns
        /// the object to keep, which may be moreInfo itself, so callers must store the return
        /// value.
        /// </summary>
        private static HotelInfo MergeNewRates(ISearchParameters searchParameters, HotelInfo moreInfo, HotelInfo hotelInfo)
        {
            if (hotelInfo == null)
            {
                hotelInfo = moreInfo;
                return hotelInfo;
            }

            // An unavailable new result never changes the accumulator. An unavailable accumulator
            // is replaced by the new result, whose list for the currency is then merged with
            // itself.
            if (!moreInfo.IsAvailable)
            {
                return hotelInfo;
            }
            if (!hotelInfo.IsAvailable)
            {
                hotelInfo = moreInfo;
            }

            // Both infos must hold a rate list under the search currency; other currencies of
            // moreInfo are not merged.
            var currentCurrencyRates = hotelInfo.RatesByCurrency[searchParameters.Currency];
            var moreCurrencyRates = moreInfo.RatesByCurrency[searchParameters.Currency];
            hotelInfo.RatesByCurrency[searchParameters.Currency] = RatesMerger.MergeHotelRates(currentCurrencyRates, moreCurrencyRates);

            return hotelInfo;
        }

        private async Task<HotelDetailsInfo> GetHotelDetailsAsyncInternal(HotelDetailsReq request, ISearchParameters searchparameters, CancellationToken cancellationToken)
        {
            loggingService.LogInfo();
            // Sends the details request and lets the details mapper turn the reply into hotel info
            // plus a next reference and trace id.
            var uapiResponse = await requestService.HotelDetailsRequestAsync(cancellationToken, request);
            return hotelDetailsMapper.ResponseToHotelDetails(uapiResponse, searchparameters);
        }
    }
}
