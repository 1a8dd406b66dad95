/*
 * Loads hotel rates from the HADS REST service through an injected request service, splitting
 * hotels and rate access codes into many parallel requests and merging the mapped answers into one
 * result per hotel. Each public method runs its work inside dependency tracking and repeats the
 * load once when the response reports an invalid session context token. Every request gets a
 * correlation id and an entry in a statistics dictionary that ends up holding its elapsed
 * milliseconds; that dictionary is attached to the result or to the thrown exception. Results from
 * concurrent requests are merged under the shared syncRoot lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Clients;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Settings;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.Hads.Helpers;
using Fenvato.Hads.Interfaces;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.Hads
{
    public class HadsClient : IHadsClient
    {
        private readonly bool trackResponses;
        private readonly IHadsContentMapper contentMapper;
        private readonly IHadsRequestService hadsRequestService;
        private readonly IZTokenService tokenProvider;
        private readonly ILoggingService loggingService;
        private readonly ISettingsManager settingsManager;
        /// <summary>
        /// Shared by every MergeRates call on this instance, so merges from concurrent tasks,
        /// including those of different loads, are serialised.
        /// </summary>
        private readonly object syncRoot = new object();

        /// <summary>
        /// When true, each category (other rate code) chunk is sent as its own request ahead of the
        /// discount chunks; when false, category chunks are attached to discount chunks by
        /// position.
        /// </summary>
        public bool SendCategoriesSeparately { get; set; } = true;

        /// <summary>
        /// Sorted discount codes are cut into groups of this size, so one request carries at most
        /// this many discount codes.
        /// </summary>
        public const int DiscountCodeChunkSize = 4;

        /// <summary>
        /// Category codes are grouped by this size before they are placed into requests.
        /// </summary>
        public const int OtherRateCodesChunkSize = 8;

        /// <summary>
        /// Hotels are grouped by this size, and each group gets its own set of requests.
        /// </summary>
        public const int MaxPropertiesCount = 25;

        /// <summary>
        /// Fast loads are cancelled after 15,000 ms even if the caller's token is still live.
        /// </summary>
        private const int FastLoadingRequestTimeout = 15 * 1000;
        /// <summary>
        /// Used as the statistics key suffix when a request carries no codes at all.
        /// </summary>
        private const string NoRatesSpecifiedStatKey = "No Rates Specified";
        private const string ExceptionDataKeyRatesLoadingStatistics = "RatesLoadingStatistics";
        private const string InvalidSessionContextTokenStatus = "Invalid Session Context Token";
        private const string AuthenticationCredentialsAreInvalidMessage = "Authentication credentials are invalid.";
        private const string TimeoutMessageFormat = "HADS request was executed more than {0} seconds";

        public HadsClient(IHadsRequestService hadsRequestService, IHadsContentMapper contentMapper,
            IZTokenService tokenProvider, ILoggingService loggingService, ISettingsManager settingsManager)
        {
            this.hadsRequestService = hadsRequestService;
            this.contentMapper = contentMapper;
            this.tokenProvider = tokenProvider;
            this.loggingService = loggingService;
            this.settingsManager = settingsManager;
        }

        /// <summary>
        /// Reads and writes go straight to the request service's fast loading configuration, so a
        /// change here affects every caller sharing that service.
        /// </summary>
        public byte NumberOfRatePlans
        {
            get { return hadsRequestService.FastLoadingConfiguration.NumberOfRatePlans; }
            set { hadsRequestService.FastLoadingConfiguration.NumberOfRatePlans = value; }
        }

        public int MaxFastLoadingWaitTime
        {
            get { return hadsRequestService.FastLoadingConfiguration.MaxWaitTime; }
            set { hadsRequestService.FastLoadingConfiguration.MaxWaitTime = value; }
        }

        public int MaxSlowLoadingWaitTime
        {
            get { return hadsRequestService.CommonLoadingConfiguration.MaxWaitTime; }
            set { hadsRequestService.CommonLoadingConfiguration.MaxWaitTime = value; }
        }

        /// <summary>
        /// Uses the fast request path with its timeout. When the first attempt throws
        /// InvalidSessionContextException, the error is logged and the load runs exactly once more
        /// with the same inputs. A second failure propagates.
        /// </summary>
        public async Task<Dictionary<IHotelIdentifier, RateList>> GetHotelRatesFastAsync(IEnumerable<IHotelIdentifier> hotelIdentifiers, ISearchParameters searchParameters, CancellationToken token)
        {
            loggingService.LogInfo();
            return await GetHotelRatesWithDependencyTracking("HADS: Get Hotel Rates Fast", async () =>
            {
                // The identifiers are materialised once, so the retry reuses the same list instead
                // of enumerating the caller's sequence again.
                var hotelIdentifiersList = hotelIdentifiers.ToList();
                try
                {
                    return await GetHotelRatesAsyncInternal(hotelIdentifiersList, searchParameters, token, true);
                }
                catch (InvalidSessionContextException exception)
                {
                    loggingService.LogError(exception);
                    return await GetHotelRatesAsyncInternal(hotelIdentifiersList, searchParameters, token, true);
                }
            });
        }

        /// <summary>
        /// Same retry pattern as the fast variant, but it uses the normal request path and no
        /// internal timeout.
        /// </summary>
        public async Task<Dictionary<IHotelIdentifier, RateList>> GetHotelRatesAsync(IEnumerable<IHotelIdentifier> hotelIdentifiers, ISearchParameters searchParameters, CancellationToken token)
        {
            loggingService.LogInfo();
            return await GetHotelRatesWithDependencyTracking("HADS: Get Hotel Rates", async () =>
            {
                var hotelIdentifiersList = hotelIdentifiers.ToList();
                try
                {
                    return await GetHotelRatesAsyncInternal(hotelIdentifiersList, searchParameters, token, false);
                }
                catch (InvalidSessionContextException exception)
                {
                    loggingService.LogError(exception);
                    return await GetHotelRatesAsyncInternal(hotelIdentifiersList, searchParameters, token, false);
                }
            });
        }

        /// <summary>
        /// Follows paging references for a single hotel. It retries once on an invalid session
        /// context, like the other public loads.
        /// </summary>
        public async Task<RateList> GetMoreHotelRatesAsync(IHotelIdentifier hotelIdentifier, List<RateReference> rateReferences, ISearchParameters searchParameters, CancellationToken token)
        {
            loggingService.LogInfo();
            return await GetHotelRatesWithDependencyTracking("HADS: Get More Hotel Rates", async () =>
            {
                try
                {
                    return await GetMoreHotelRatesAsyncInternal(hotelIdentifier, rateReferences, searchParameters, token);
                }
                catch (InvalidSessionContextException exception)
                {
                    loggingService.LogError(exception);
                    return await GetMoreHotelRatesAsyncInternal(hotelIdentifier, rateReferences, searchParameters, token);
                }
            });
        }

        /// <summary>
        /// Runs the given work as a RestApi dependency under the given name and returns its result
        /// unchanged; exceptions from the work pass through.
        /// </summary>
        private async Task<T> GetHotelRatesWithDependencyTracking<T>(string dependenyName, Func<Task<T>> function)
        {
            loggingService.LogInfo();
            return await Tracker.TrackAsyncDependency(TrackingDependencyTypes.RestApi.ToString(),
                dependenyName, async () => await function());
        }

        /// <summary>
        /// Builds two per-chain lookups from the frequent guest preferences that are usable with
        /// the command-sourced negotiated codes. The first maps each preference's rate access code
        /// to its description. The second lists every description, including those of preferences
        /// without a code. Chains with no matching preference get no entry. When there are no
        /// preferences, both outputs stay empty.
        /// </summary>
        private void GetFrequentGuestCodesAndDescriptions(ISearchParameters searchParameters,
            List<IHotelIdentifier> identifiersList,
            out Dictionary<string, Dictionary<string, string>> frequentGuestCodesPerChain,
            out Dictionary<string, List<string>> frequentGuestDescriptionsPerChain)
        {
            loggingService.LogInfo();
            // Each chain is handled once, even when many hotels in the list share it.
            var chains = identifiersList.Select(id => id.HotelChain).Distinct().ToList();
            // This is null when NegotiatedCodes is null, and it is handed to CanBeUsed in that
            // state.
            var codesFromCommand = searchParameters.NegotiatedCodes?
                .Where(code => code.Source == RateAccessCodeSource.Command)
                .ToList();

            frequentGuestCodesPerChain = new Dictionary<string, Dictionary<string, string>>();
            frequentGuestDescriptionsPerChain = new Dictionary<string, List<string>>();

            var frequentGuestPreferences = searchParameters.FrequentGuestPreferences?
                .Where(pref => pref.CanBeUsed(codesFromCommand)).ToList();

            // Both out dictionaries are already assigned here, so an early return still leaves
            // callers with empty, non-null lookups.
            if (frequentGuestPreferences == null)
            {
                return;
            }

            foreach (var chain in chains)
            {
                var frequentGuestPrefsForChain = frequentGuestPreferences.Where(p => p.IsActualForHotelChain(chain)).ToList();
                if (frequentGuestPrefsForChain.Any())
                {
                    // Blank codes are skipped. ToDictionary throws if two usable preferences for
                    // one chain share the same code.
                    frequentGuestCodesPerChain[chain] = frequentGuestPrefsForChain
                        .Where(pref => !string.IsNullOrWhiteSpace(pref.RateAccessCode))
                        .ToDictionary(
                            pref => pref.RateAccessCode,
                            pref => pref.Description);
                    frequentGuestDescriptionsPerChain[chain] = frequentGuestPrefsForChain.Select(pref => pref.Description).ToList();
                }
            }
        }

        /// <summary>
        /// Checks are made in a fixed order: transport error, then 401, then a 400 whose status
        /// description starts with the invalid session text, then any status other than 200. For
        /// example, a 400 described as "Invalid Session Context Token expired" raises
        /// InvalidSessionContextException, which the public methods retry. A 400 with any other
        /// description falls through to a generic HadsClientException, as does a 201.
        /// </summary>
        private void CheckResult(IRestResponse result)
        {
            loggingService.LogInfo();
            if (result.ErrorException != null || !string.IsNullOrWhiteSpace(result.ErrorMessage))
            {
                throw new HadsClientException(result.ErrorMessage, result.ErrorException);
            }

            if (result.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new HadsClientException(AuthenticationCredentialsAreInvalidMessage, null);
            }

            // The prefix comparison ignores case, and a null description counts as no match.
            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                if (result.StatusDescription?.StartsWith(InvalidSessionContextTokenStatus,
                    StringComparison.InvariantCultureIgnoreCase) ?? false)
                {
                    throw new InvalidSessionContextException(result.StatusDescription);
                }
            }

            if (result.StatusCode != HttpStatusCode.OK)
            {
                throw new HadsClientException(result.StatusDescription, null);
            }
        }

        /// <summary>
        /// Materialises the hotels, builds the rate access code block, starts the loading tasks and
        /// waits for all of them. It returns the merged rates together with the per-request
        /// statistics. Cancellation is logged and rethrown as is. Any other failure resets the
        /// token provider's token and is rethrown as a HadsClientException that carries the
        /// statistics gathered so far.
        /// </summary>
        private async Task<Dictionary<IHotelIdentifier, RateList>> GetHotelRatesAsyncInternal(
            IEnumerable<IHotelIdentifier> hotelIdentifiers, ISearchParameters searchParameters, CancellationToken token,
            bool isFastLoading)
        {
            loggingService.LogInfo();
            // Concurrent tasks write timings here, so a concurrent dictionary is used. It is
            // created outside the try so the catch block can attach it to the exception.
            var ratesLoadingStatistics = new ConcurrentDictionary<string, long>();
            try
            {
                var identifiersList = hotelIdentifiers.ToList();
                var ratesBlock = new RateAccessCodesBlock(searchParameters);
                var rates = new ConcurrentDictionary<IHotelIdentifier, RateList>();
                if (isFastLoading)
                {
                    var timeoutCancellation = new CancellationTokenSource(FastLoadingRequestTimeout);
                    var timeoutToken = timeoutCancellation.Token;
                    // The linked token fires on caller cancellation or when the 15 second timer
                    // expires, whichever comes first.
                    var tokenForTask = CancellationTokenSource.CreateLinkedTokenSource(token, timeoutToken).Token;
                    try
                    {
                        await Task.WhenAll(GetLoadingTasks(identifiersList, searchParameters, ratesBlock, ratesLoadingStatistics, rates, tokenForTask, true));
                    }
                    catch (OperationCanceledException)
                    {
                        // Only the timeout source is checked, which separates a timeout from
                        // caller cancellation. With 15,000 ms, the message reads "more than 15
                        // seconds". The TimeoutException is caught by the outer general handler
                        // below and wrapped with itself as the inner exception, because it has no
                        // inner exception of its own.
                        if (timeoutCancellation.IsCancellationRequested)
                        {
                            throw new TimeoutException(string.Format(TimeoutMessageFormat, TimeSpan.FromMilliseconds(FastLoadingRequestTimeout).Seconds));
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
                else
                {
                    await Task.WhenAll(GetLoadingTasks(identifiersList, searchParameters, ratesBlock, ratesLoadingStatistics, rates, token, false));
                }
                // The returned object is a HotelsRatesLoadingResult built from the concurrent
                // dictionary, with the statistics attached.
                return new HotelsRatesLoadingResult(rates) { RatesLoadingStatistics = ratesLoadingStatistics };
            }
            catch (OperationCanceledException exception)
            {
                loggingService.LogError(exception);
                throw;
            }
            catch (Exception exception)
            {
                loggingService.LogError(exception);
                // The token provider may be null, and then the reset is skipped.
                tokenProvider?.ResetToken();
                // An existing HadsClientException is rethrown with its original object. Other
                // exceptions are wrapped, keeping their inner exception when there is one and the
                // exception itself otherwise.
                var transformedException = exception as HadsClientException ??
                                           new HadsClientException(exception.Message, exception.InnerException ?? exception);
                transformedException.Data.Add(ExceptionDataKeyRatesLoadingStatistics,
                    ratesLoadingStatistics);
                throw transformedException;
            }
        }

        /// <summary>
        /// For each paging reference, sends one request for this hotel with that reference's
        /// next-result token and codes. Each finished response is merged into one result under a
        /// local lock. When the environment is known but no token is available, it returns null.
        /// </summary>
        private async Task<RateList> GetMoreHotelRatesAsyncInternal(IHotelIdentifier hotelIdentifier, List<RateReference> rateReferences, ISearchParameters searchParameters, CancellationToken token)
        {
            loggingService.LogInfo();
            // This is a plain Dictionary. Keys are added on the loop thread before each task
            // starts, while earlier tasks may be writing, so both go under the sync lock.
            var ratesLoadingStatistics = new Dictionary<string, long>();
            try
            {
                var ratesBlock = new RateAccessCodesBlock(searchParameters);
                Dictionary<string, Dictionary<string, string>> frequentGuestCodesPerChain;
                Dictionary<string, List<string>> frequentGuestDescriptionsPerChain;
                // The single hotel is wrapped in a list so the same per-chain frequent guest
                // lookup can be reused.
                GetFrequentGuestCodesAndDescriptions(searchParameters, new List<IHotelIdentifier>{ hotelIdentifier },
                    out frequentGuestCodesPerChain, out frequentGuestDescriptionsPerChain);
                // Every non-empty preference code is removed from the block, whether or not the
                // preference was usable.
                var frequentGuestCodesFromPreferences = searchParameters.FrequentGuestPreferences?
                                                            .Where(el => !string.IsNullOrEmpty(el.RateAccessCode)).Select(el => el.RateAccessCode).ToList()
                                                        ?? new List<string>();
                ratesBlock.RemoveFrequentGuestCodes(frequentGuestCodesFromPreferences);

                var tasks = new List<Task>(rateReferences.Count);
                var rates = new HotelMoreRatesLoadingResult {RatesLoadingStatistics = ratesLoadingStatistics};
                var sync = new object();
                foreach (var reference in rateReferences)
                {
                    var moreRatesToken = reference.NextResultReference;
                    var rateAccessCodeList = reference.RateAccessCodeList;
                    var correlationId = Guid.NewGuid().ToString();
                    // The statistics key lists the reference's codes, or the no-rates marker. The
                    // correlation id prefix keeps keys unique when two references carry the same
                    // codes.
                    var statKey = rateAccessCodeList.Any() ? TextHelper.Join(rateAccessCodeList, ",") : NoRatesSpecifiedStatKey;
                    statKey = $"{correlationId}:{statKey}";
                    ZToken actualZtoken = null;
                    // A missing token makes this method return null.
                    if (settingsManager.SmartpointEnvironment != SmartpointEnvironmentType.Unknown)
                    {
                        actualZtoken = GetZToken();
                        if (actualZtoken == null)
                        {
                            return null;
                        }
                    }
                    lock (sync)
                    {
                        ratesLoadingStatistics.Add(statKey, 0);
                    }
                    // Each reference gets its own task. Cancellation is checked before the call,
                    // after the call and after mapping, so work that finishes after cancellation
                    // is not merged.
                    var task = Task.Run(async () =>
                    {
                        var stopwatch = Stopwatch.StartNew();
                        token.ThrowIfCancellationRequested();
                        // Codes that appear in the block's OtherRateCodes are sent as the second
                        // list, and all remaining codes as the first.
                        var response = await hadsRequestService.GetHotelRates(
                            new Dictionary<IHotelIdentifier, string>
                            {
                                {
                                    hotelIdentifier,
                                    moreRatesToken
                                }
                            },
                            searchParameters,
                            rateAccessCodeList.Where(c => !ratesBlock.OtherRateCodes.Contains(c))
                                .ToList(),
                            rateAccessCodeList.Where(c => ratesBlock.OtherRateCodes.Contains(c))
                                .ToList(), token, actualZtoken, correlationId);
                        token.ThrowIfCancellationRequested();
                        CheckResult(response);
                        var result = contentMapper.GetHotelRates(response, new List<IHotelIdentifier>{hotelIdentifier},
                            ratesBlock, frequentGuestCodesPerChain, frequentGuestDescriptionsPerChain,
                            rateAccessCodeList);
                        // A single hotel is expected back. SingleOrDefault gives null for an empty
                        // result and throws if more than one hotel is returned.
                        var hotelRate = result.Values.SingleOrDefault();
                        token.ThrowIfCancellationRequested();
                        // If the response hands back the same next-result token that was just
                        // requested, the token is cleared so the merged result does not offer the
                        // same page again.
                        var token1 = hotelRate?.MoreRatesTokens?.SingleOrDefault()?.NextResultReference;
                        if (token1 != null && token1 == moreRatesToken)
                        {
                            hotelRate.MoreRatesTokens = null;
                        }
                        stopwatch.Stop();
                        // Timing and merge happen under the same lock that guards key insertion,
                        // so the plain dictionary and the shared result are never written at the
                        // same time.
                        lock (sync)
                        {
                            ratesLoadingStatistics[statKey] = stopwatch.ElapsedMilliseconds;
                            MergeRates(rates, hotelRate);
                        }
                        return rates;
                    }, token);
                    tasks.Add(task);
                }
                await Task.WhenAll(tasks);
                return rates;
            }
            catch (OperationCanceledException exception)
            {
                loggingService.LogError(exception);
                throw;
            }
            catch (Exception exception)
            {
                loggingService.LogError(exception);
                tokenProvider?.ResetToken();
                // Unlike the list load, the wrapped exception here keeps only the inner exception,
                // which may be null.
                var transformedException = exception as HadsClientException ??
                                           new HadsClientException(exception.Message, exception.InnerException);
                transformedException.Data.Add(ExceptionDataKeyRatesLoadingStatistics,
                    ratesLoadingStatistics);
                throw transformedException;
            }
        }

        /// <summary>
        /// Builds the request tasks without awaiting them. Hotels are grouped by
        /// MaxPropertiesCount. For each group, the code combinations are computed and one task is
        /// started per combination, so the task count is groups times combinations. Each task
        /// writes its timing into the statistics and merges its rates into the shared dictionary.
        /// </summary>
        private List<Task> GetLoadingTasks(
            List<IHotelIdentifier> hotelIdentifiers,
            ISearchParameters searchParameters,
            RateAccessCodesBlock ratesBlock, ConcurrentDictionary<string, long> ratesLoadingStatistics,
            ConcurrentDictionary<IHotelIdentifier, RateList> rates, CancellationToken cancellationToken,
            bool isFastLoading)
        {
            loggingService.LogInfo();
            // With Partition cutting fixed-size groups, 60 hotels become groups of 25, 25 and 10.
            var hotelsChunk = hotelIdentifiers
                .Partition(MaxPropertiesCount)
                .ToList();
            var tasks = new List<Task>();
            for (var i = 0; i < hotelsChunk.Count; i++)
            {
                Dictionary<string, Dictionary<string, string>> frequentGuestCodesPerChain;
                Dictionary<string, List<string>> frequentGuestDescriptionsPerChain;
                var hotelChunk = hotelsChunk[i].ToList();
                // Every hotel is requested with a null next-result reference, which means a
                // first-page request.
                var hotels = hotelChunk.ToDictionary(id => id, id => (string) null);
                GetFrequentGuestCodesAndDescriptions(searchParameters, hotelChunk,
                    out frequentGuestCodesPerChain, out frequentGuestDescriptionsPerChain);
                // This runs once per hotel group, against the same shared block.
                var frequentGuestCodesFromPreferences = searchParameters.FrequentGuestPreferences?
                                                            .Where(el => !string.IsNullOrEmpty(el.RateAccessCode)).Select(el => el.RateAccessCode).ToList()
                                                        ?? new List<string>();
                ratesBlock.RemoveFrequentGuestCodes(frequentGuestCodesFromPreferences);
                // Discount codes come from consortium, negotiated, exclusive and chain frequent
                // guest codes. Excluded codes are removed, duplicates dropped and the result
                // sorted, then cut into groups of four. For example, six codes give one group of
                // four and one group of two.
                var plainCodes = new List<string>();
                plainCodes.AddRange(ratesBlock.ConsortiumCodes);
                plainCodes.AddRange(ratesBlock.NegotiatedCodes);
                plainCodes.AddRange(ratesBlock.FenvatoExclusiveCodes);
                plainCodes.AddRange(frequentGuestCodesPerChain.SelectMany(pair => pair.Value.Keys));
                var discountCodesChunks = plainCodes.Except(ratesBlock.ExcludeRateCodes).ToList().Distinct()
                    .OrderBy(rac => rac).Partition(DiscountCodeChunkSize).ToList();
                // Each master code goes into a request of its own, after the discount groups.
                if (ratesBlock.MasterCodes.Any())
                {
                    discountCodesChunks.AddRange(ratesBlock.MasterCodes.Select(code => new List<string> { code }));
                }
                // An empty placeholder chunk makes sure at least one request is sent for the group
                // even when there are no discount or master codes.
                if (discountCodesChunks.Count == 0)
                {
                    discountCodesChunks.Add(new List<string>());
                }

                // Category codes minus excluded ones are grouped eight at a time.
                var otherCodesChunks = ratesBlock.OtherRateCodes.Except(ratesBlock.ExcludeRateCodes).Partition(OtherRateCodesChunkSize).ToList();

                var pairsCategoriesAndCodes = discountCodesChunks
                    .Select(ch => new { RateAccessCodes = ch.ToList(), Categories = new List<string>() })
                    .ToList();
                // In separate mode, category chunks come first, each with no discount codes. The
                // discount chunks, including an empty placeholder if present, still follow.
                if (SendCategoriesSeparately)
                {
                    pairsCategoriesAndCodes.InsertRange(0, otherCodesChunks
                        .Select(ch => new { RateAccessCodes = new List<string>(), Categories = ch.ToList() })
                        .ToList());
                }
                else
                {
                    // Combined mode pairs category chunk i with discount chunk i. For example, two
                    // discount chunks and three category chunks give three requests: the first two
                    // carry both kinds, and the third carries only categories.
                    for (int codeChunkIndex = 0; codeChunkIndex < otherCodesChunks.Count; codeChunkIndex++)
                    {
                        if (pairsCategoriesAndCodes.Count <= codeChunkIndex)
                        {
                            pairsCategoriesAndCodes.Add(new { RateAccessCodes = new List<string>(), Categories = otherCodesChunks[codeChunkIndex].ToList() });
                        }
                        else
                        {
                            pairsCategoriesAndCodes[codeChunkIndex].Categories.AddRange(otherCodesChunks[codeChunkIndex]);
                        }
                    }
                }
                for (int codeChunkIndex = 0; codeChunkIndex < pairsCategoriesAndCodes.Count; codeChunkIndex++)
                {
                    var pairCategoriesAndCodes = pairsCategoriesAndCodes[codeChunkIndex];
                    var discountChunk = pairCategoriesAndCodes.RateAccessCodes;
                    var otherChunk = pairCategoriesAndCodes.Categories;
                    var codesToStatistic = new List<string>(discountChunk);
                    codesToStatistic.AddRange(otherChunk);
                    // The key starts from the correlation id and then lists the codes in the
                    // chunk, discount codes first.
                    var statKey = codesToStatistic.Any() ? TextHelper.Join(codesToStatistic, ",") : NoRatesSpecifiedStatKey;
                    var correlationId = Guid.NewGuid().ToString();
                    statKey = $"{correlationId}:{statKey}";
                    ZToken actualZtoken = null;
                    // A token is only fetched when an environment is set. When none can be
                    // obtained, the load fails as an authentication error.
                    if (settingsManager.SmartpointEnvironment != SmartpointEnvironmentType.Unknown)
                    {
                        actualZtoken = GetZToken();
                        if (actualZtoken == null)
                        {
                            throw new HadsClientException(AuthenticationCredentialsAreInvalidMessage, null);
                        }
                    }
                    // The zero entry is written before the task starts. It is overwritten with
                    // elapsed milliseconds only after the response has been checked and mapped, so
                    // a request that fails or is cancelled keeps zero.
                    ratesLoadingStatistics[statKey] = 0;
                    var task = Task.Run(async () =>
                    {
                        var stopwatch = Stopwatch.StartNew();
                        cancellationToken.ThrowIfCancellationRequested();
                        // The fast flag selects which request service method is called. Both
                        // receive the same hotels, code chunks, token and correlation id.
                        var response = await (isFastLoading
                            ? hadsRequestService.GetHotelRatesFast(hotels, searchParameters,
                                discountChunk, otherChunk, cancellationToken, actualZtoken, correlationId)
                            : hadsRequestService.GetHotelRates(hotels, searchParameters,
                                discountChunk, otherChunk, cancellationToken, actualZtoken, correlationId));
                        cancellationToken.ThrowIfCancellationRequested();
                        CheckResult(response);
                        cancellationToken.ThrowIfCancellationRequested();
                        // The mapper gets the union of both chunks, so it sees every code that was
                        // requested in this call.
                        var loadedRates = contentMapper.GetHotelRates(response, hotelChunk,
                            ratesBlock, frequentGuestCodesPerChain, frequentGuestDescriptionsPerChain, discountChunk.Union(otherChunk).ToList());
                        stopwatch.Stop();
                        ratesLoadingStatistics[statKey] = stopwatch.ElapsedMilliseconds;
                        cancellationToken.ThrowIfCancellationRequested();
                        // This is the last step, after a final cancellation check, so only
                        // completed and validated responses reach the shared rates.
                        MergeRates(rates, loadedRates);
                    }, cancellationToken);
                    tasks.Add(task);
                }
            }
            return tasks;
        }

        private void TrackResponse(IRestResponse response, string correlationId)
        {
            loggingService.LogInfo();
            if (trackResponses)
            {
                TrackingHelper.TrackXml(response.Content,
                    correlationId, "Response_");
            }
        }

        /// <summary>
        /// Hotels not yet present are added with the loaded list. Hotels already present have their
        /// lists merged. A null input is ignored.
        /// </summary>
        private void MergeRates(IDictionary<IHotelIdentifier, RateList> allRates,
            IDictionary<IHotelIdentifier, RateList> loadedRates)
        {
            loggingService.LogInfo();
            if (loadedRates == null)
            {
                return;
            }

            foreach (var loadedRate in loadedRates)
            {
                var hotel = loadedRate.Key;
                var rates = loadedRate.Value;
                // The look-up-then-add pair must be atomic. A concurrent dictionary's Add through
                // IDictionary would throw if another task added the same hotel in between.
                lock (syncRoot)
                {
                    if (!allRates.TryGetValue(hotel, out var existingRateList))
                    {
                        allRates.Add(hotel, rates);
                    }
                    else
                    {
                        MergeRates(existingRateList, rates);
                    }
                }
            }
        }

        /// <summary>
        /// Merges into the existing list in place. Its has-rates flag becomes true if either list
        /// has it set. Only the first loaded rate of each plan type is considered. Loaded
        /// more-rates tokens are appended.
        /// </summary>
        private void MergeRates(RateList existingRateList, RateList loadedRateList)
        {
            loggingService.LogInfo();
            if (loadedRateList == null)
            {
                return;
            }

            if (!existingRateList.HasRatesForLoading && loadedRateList.HasRatesForLoading)
            {
                existingRateList.HasRatesForLoading = true;
            }

            // The map holds the first existing rate of each plan type and is built once. Because
            // the loaded rates are already cut to one per type, a rate added in the loop cannot
            // meet a second loaded rate of the same type.
            var existingRatesDictionary = existingRateList.GroupBy(r => r.RatePlanType)
                .ToDictionary(g => g.Key, g => g.FirstOrDefault());
            var loadedRates = loadedRateList.GroupBy(r => r.RatePlanType)
                .Select(g => g.FirstOrDefault()).ToList();
            foreach (var rate in loadedRates)
            {
                // A new plan type is appended. An existing type is replaced only when its rate has
                // a blank code and the loaded rate has one. For example, existing type X with a
                // blank code and loaded type X with code "A" leads to replacement; in every other
                // case the existing rate stays.
                if (!existingRatesDictionary.TryGetValue(rate.RatePlanType, out var existingRate))
                {
                    existingRateList.Add(rate);
                }
                else if (string.IsNullOrWhiteSpace(existingRate.RateAccessCode) && !string.IsNullOrWhiteSpace(rate.RateAccessCode))
                {
                    existingRateList[existingRateList.IndexOf(existingRate)] = rate;
                }
            }

            // Tokens are added to whatever the list already holds, so pages found by several
            // requests are all kept.
            if (loadedRateList.MoreRatesTokens?.Any() == true)
            {
                if (existingRateList.MoreRatesTokens == null)
                {
                    existingRateList.MoreRatesTokens = new List<RateReference>();
                }
                existingRateList.MoreRatesTokens.AddRange(loadedRateList.MoreRatesTokens);
            }
        }

        /// <summary>
        /// Returns null when no token provider was injected; callers treat null as missing
        /// credentials.
        /// </summary>
        private ZToken GetZToken()
        {
            loggingService.LogInfo();
            return tokenProvider?.GetToken();
        }
    }
}
