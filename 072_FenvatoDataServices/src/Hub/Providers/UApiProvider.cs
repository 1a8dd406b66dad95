/*
 * Adapts a universal hotel API client to the hub's hotel search, rates, details, images and
 * rate-rule contracts, and adds concurrency, progress events and load telemetry around it.
 * Parsing, validation and images pass straight to the client. Searches block on the client, and
 * for the "1P" provider a search with a reference point may run twice. Rate and detail loads start
 * one task per hotel and gate them with a single instance semaphore, then gather the results in
 * concurrent dictionaries. Rate rules for "1P" also get commission text, and can get currency
 * conversion.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.HotelDetails;
using Fenvato.Core.Events;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Clients;
using Fenvato.Core.Interfaces.Hub;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.Core.Tracking.Events;
using Fenvato.Uapi;

namespace Fenvato.DataServices.Hub.Providers
{
    /// <inheritdoc cref="IHotelSearchProvider"/>
    /// <inheritdoc cref="IHotelDetailsProvider"/>
    /// <inheritdoc cref="IHotelRatesProvider"/>
    /// <inheritdoc cref="IHotelRateRulesProvider"/>
    /// <inheritdoc cref="ISearchParametersProvider"/>
    public class UApiProvider : IUapiProvider
    {
        /// <summary>
        /// Caps concurrent client calls per provider instance at 25.
        /// </summary>
        private const int NumberOfThreads = 25;
        /// <summary>
        /// One semaphore is shared by rate loads and detail loads. Calls running at the same time
        /// on this instance together hold at most 25 slots.
        /// </summary>
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(NumberOfThreads, NumberOfThreads);
        private readonly IUniversalApi uapiClient;
        private readonly IStatisticTrackingService statisticTrackingService;
        private readonly ILaunchParametersService launchParametersService;
        private readonly ICurrencyConvertionProvider currencyConvertionProvider;

        /// <summary>
        /// Matches a three-letter currency code followed by an amount with one or two decimal
        /// places, such as "USD120.50". A whole amount like "USD120" does not match, because the
        /// decimal part is required.
        /// </summary>
        private static readonly Regex PricePattern = new Regex(@"(?<currency>[A-Za-z]{3})(?<value>\d+(\.\d{1,2}))", RegexOptions.Compiled);
        /// <summary>
        /// Detects whether existing commission text already carries any digit.
        /// </summary>
        private static readonly Regex DigitPattern = new Regex(@"\d", RegexOptions.Compiled);

        /// <inheritdoc />
        public event ProgressChangedEvent RateLoadProgressChanged;

        /// <inheritdoc />
        public event ProgressChangedEvent DetailsLoadProgressChangedEvent;

        public ProviderType ProviderType => ProviderType.UniversalApi;

        public int MaxRateAccessCodesCount => int.MaxValue;

        public UApiProvider(IUniversalApi uapiClient, IStatisticTrackingService statisticTrackingService, ILaunchParametersService launchParametersService)
        {
            this.uapiClient = uapiClient;
            this.statisticTrackingService = statisticTrackingService;
            this.launchParametersService = launchParametersService;
            currencyConvertionProvider = null;
        }

        /// <inheritdoc />
        public ISearchParameters ParseParameters(string terminalEntry) =>
            uapiClient.ParseTerminalEntry(terminalEntry);

        /// <inheritdoc />
        public void UpdateParameters(ISearchParameters searchParameters, string terminalEntry) =>
            uapiClient.UpdateParameters(searchParameters, terminalEntry);

        /// <inheritdoc />
        public IHotelSearchResponseInfo SearchHotels(ISearchParameters searchParameters, INextResultReferenceInfo nextResultReferenceInfo, CancellationToken token)
        {
            IHotelSearchResponseInfo result = null;
            // The reference-point search path is taken only when the launch GDS provider is
            // exactly "1P" and the address parameters carry a reference point. Every other request
            // goes straight to the client.
            if (launchParametersService.LaunchParameters.GdsProvider == "1P" 
                && searchParameters.HotelAddressParameters?.ReferencePoint != null)
            {
                result = SearchHotelsByRefPoint(searchParameters, nextResultReferenceInfo);
            }
            else
            {
                // Blocks on the asynchronous client call and passes CancellationToken.None rather
                // than the token argument.
                result = uapiClient
                    .SearchHotelsAsync(CancellationToken.None, searchParameters, nextResultReferenceInfo, true)
                    .GetAwaiter()
                    .GetResult();
            }

            return result;
        }

        /// <inheritdoc />
        public async Task<IDictionary<IHotelIdentifier, HotelInfo>> GetHotelRatesFast(
            IEnumerable<IHotelIdentifier> hotelIdentifiers,
            ISearchParameters searchParameters, CancellationToken token)
        {
            return await GetHotelRatesInternal(hotelIdentifiers, searchParameters, token, true);
        }

        /// <inheritdoc />
        public async Task<IDictionary<IHotelIdentifier, HotelInfo>> GetHotelRates(IEnumerable<IHotelIdentifier> hotelIdentifiers,
            ISearchParameters searchParameters, CancellationToken token)
        {
            return await GetHotelRatesInternal(hotelIdentifiers, searchParameters, token, false);
        }

        /// <inheritdoc />
        public async Task<IDictionary<IHotelIdentifier, HotelInfo>> GetMoreHotelRates(IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters, List<RateReference> rateReferences, CancellationToken token)
        {
            // Unlike the bulk loaders, this single-hotel path awaits the client directly and does
            // not touch the semaphore.
            Guard.ArgumentNull(searchParameters, nameof(searchParameters));

            int updatedCount = 0;
            var rates = new ConcurrentDictionary<IHotelIdentifier, HotelInfo>();

            var loadingTracking = new HotelRatesLoadingEventTracking
            {
                SearchParameters = searchParameters,
                ProviderType = ProviderType
            };

            // The stopwatch covers only the client call, so the telemetry below reports zero
            // semaphore wait.
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            var updatedHotelInfo = await uapiClient.GetHotelRatesAsync(token, hotelIdentifier, searchParameters, rateReferences);
            stopWatch.Stop();

            Interlocked.Increment(ref updatedCount);
            rates.TryAdd(hotelIdentifier, updatedHotelInfo);
            // Only one hotel is loaded here, so updatedCount is 1 and progress is always reported
            // as 100.
            OnRateLoadProgressChanged(new ProgressChangedArgs(100 * updatedCount));

            // Telemetry is recorded only when the client returns the tracking subtype. The event
            // is still sent either way.
            if (updatedHotelInfo is HotelRatesTrackingInfo trackingHotelInfo)
            {
                loadingTracking.AddRatesLoadingDuration(
                    new RatesTelemetry(
                            trackingHotelInfo.RatesRetrieveStatistic,
                            stopWatch.ElapsedMilliseconds,
                            0L,
                            searchParameters.Currency,
                            updatedHotelInfo));
            }

            statisticTrackingService.TrackEachEvent(loadingTracking);

            return rates;
        }

        /// <inheritdoc />
        public async Task<HotelDetailsResult> GetHotelDetails(
            IEnumerable<IHotelIdentifier> hotelIdentifiers,
            ISearchParameters searchParameters, CancellationToken token)
        {
            var hotelInfosWithDetails = new ConcurrentDictionary<IHotelIdentifier, HotelInfo>();

            // The input is materialised once, so the count and the task creation enumerate the
            // same items.
            var hotelIds = hotelIdentifiers.ToList();
            int totalAmount = hotelIds.Count();
            int updatedCount = 0;

            // Runs on a worker thread and blocks on two client calls, so the semaphore bounds
            // threads as well as requests.
            void LoadFor(IHotelIdentifier hotelIdentifier)
            {
                // The wait sits outside the try. If cancellation interrupts the wait, it throws
                // before a slot is taken, and finally never releases a slot this call does not
                // hold.
                semaphore.Wait(token);
                try
                {
                    var response = uapiClient
                        .GetHotelDetailsAsync(token, hotelIdentifier, searchParameters)
                        .GetAwaiter().GetResult();
                    // Keywords are requested by the names "DESC" and "FACI". Only the description
                    // is copied onto the details response.
                    var keyWordsResponse = uapiClient.GetHotelKeywordsAsync(token, hotelIdentifier,
                            new[]
                            {
                                new KeywordInfo {Name = "DESC"},
                                new KeywordInfo {Name = "FACI"}
                            })
                        .GetAwaiter().GetResult();

                    // Interlocked keeps the shared counter exact across parallel tasks. The
                    // progress percentage below uses the value after this task's own increment.
                    Interlocked.Increment(ref updatedCount);

                    response.Description = keyWordsResponse?.Description;
                    if (response.RoomAmenities == null)
                    {
                        // An empty amenities list replaces null, so consumers can enumerate it
                        // without a null check.
                        response.RoomAmenities = new List<RoomAmenityInfo>();
                    }

                    response.HotelLoadingState.DetailsLoaded = true;
                    hotelInfosWithDetails.TryAdd(hotelIdentifier, response);
                    // Integer percentage: with 8 hotels, the third to finish reports 100 * 3 / 8 =
                    // 37. An empty input starts no tasks, so the division never runs.
                    OnDetailsLoadProgressChangedEvent(new ProgressChangedArgs(100 * updatedCount / totalAmount));
                }
                finally
                {
                    semaphore.Release();
                }
            }
            // A failed or cancelled task makes WhenAll throw, and then no partial result is
            // returned.
            await Task.WhenAll(
                hotelIds
                           .Select(i => Task.Factory.StartNew(() => LoadFor(i), token))
                           .ToArray());
            return new HotelDetailsResult(hotelInfosWithDetails, true);
        }

        /// <inheritdoc />
        public async Task<List<MediaInfo>> GetImages(IHotelIdentifier hotel, CancellationToken token) =>
            await uapiClient.GetHotelMediaLinksAsync(token, hotel, "M") ?? new List<MediaInfo>();

        /// <inheritdoc />
        public async Task<RateInfo> LoadRateRules(IHotelIdentifier hotelIdentifier, RateInfo rateInfo,
            ISearchParameters searchParameters, CancellationToken token)
        {
            var rules = await uapiClient.GetHotelRateRulesAsync(token, hotelIdentifier, rateInfo.Base,
                rateInfo.RatePlanType, searchParameters);
            // Rules are attached to the caller's RateInfo, which is also the object returned.
            rateInfo.RateRules = rules;

            rateInfo.RateRulesLoaded = true;

            if (launchParametersService.LaunchParameters.GdsProvider == "1P")
            {
                // Total is replaced by the Total of the "Rate comment" rule, or becomes null when
                // no such rule exists.
                rateInfo.Total = rules.FirstOrDefault(el => el.Name == "Rate comment")?.Total; 
                AddCommissionInfo(rateInfo, rules);

                // Compares the currency key parsed from the new Total with the rate's currency,
                // ignoring case.
                bool isSameCurrency = string.Equals(PriceParser.ParsePrice(rateInfo.Total).Key, rateInfo.Currency, StringComparison.InvariantCultureIgnoreCase);
                // Conversion needs a real target currency (not empty and not "Default"), a
                // conversion provider, and a Total that is not already in that currency.
                if (!string.IsNullOrEmpty(rateInfo.Currency) && rateInfo.Currency != "Default" && this.currencyConvertionProvider != null && !isSameCurrency)
                {
                    rateInfo.Total = this.currencyConvertionProvider?.ConvertCurrency(rateInfo.Total, rateInfo.Currency);

                    var rateComment = rateInfo.RateRules.FirstOrDefault(el => el.Name == "Rate comment");
                    if (rateComment != null)
                    {
                        var delimiter = "\r\n";
                        // Each line of the rate comment is checked on its own for a price to
                        // convert.
                        var rateRemarks = TextHelper.Split(rateComment.Rules, delimiter).ToList();

                        for (int i = 0; i < rateRemarks.Count; i++)
                        {
                            string remark = rateRemarks[i];
                            Match match = PricePattern.Match(remark);
                            if (match.Success)
                            {
                                // Only the first price match in a line is converted, and Replace
                                // then swaps every occurrence of that exact text in the line.
                                var newValue = this.currencyConvertionProvider?.ConvertCurrency(match.Value, rateInfo.Currency);
                                rateRemarks[i] = remark.Replace(match.Value, newValue);
                            }
                        }

                        // The original comment text is kept and the converted lines are appended
                        // after it, joined by CRLF.
                        rateComment.Rules = rateComment.Rules + delimiter + string.Join(delimiter, rateRemarks);
                    }
                }
            }

            return rateInfo;
        }

        /// <inheritdoc />
        public bool ValidateParameters(string terminalEntry, out string validationMessage) =>
            uapiClient.ValidateParameters(terminalEntry, out validationMessage);

        /// <summary>
        /// Raises progress only if a handler is attached, on the thread that called it, which for
        /// bulk loads is a worker thread.
        /// </summary>
        protected virtual void OnRateLoadProgressChanged(ProgressChangedArgs args) =>
            RateLoadProgressChanged?.Invoke(this, args);

        protected virtual void OnDetailsLoadProgressChangedEvent(ProgressChangedArgs args) =>
            DetailsLoadProgressChangedEvent?.Invoke(this, args);

        private IHotelSearchResponseInfo SearchHotelsByRefPoint(
            ISearchParameters searchParameters,
            INextResultReferenceInfo nextResultReferenceInfo)
        {
            var addressParameters = searchParameters.HotelAddressParameters;
            var state = addressParameters.State;
            var countryCode = addressParameters.CountryCode;

            // State and country are cleared so the first search relies on the reference point
            // alone. When no retry follows, the caller's parameters are left with them cleared.
            addressParameters.State = null;
            addressParameters.CountryCode = null;

            var response = uapiClient
              .SearchHotelsAsync(CancellationToken.None, searchParameters, nextResultReferenceInfo, true)
              .GetAwaiter()
              .GetResult();

            var similarPlaces = response?.SimilarNamedPlaces;
            // Retries when there is no response, or when similar-named places came back without
            // hotels. For example, two similar places and zero hotels retries, while hotels
            // returned, or no similar places and no hotels, does not.
            var needToParseAgain = response == null || (similarPlaces?.Count > 0 && (response.Hotels == null || response.Hotels.Count == 0));

            if (needToParseAgain)
            {
                // Restores the original state and country so the second search is narrowed by
                // them.
                addressParameters.CountryCode = countryCode;
                addressParameters.State = state;

                response = uapiClient
                    .SearchHotelsAsync(CancellationToken.None, searchParameters, nextResultReferenceInfo, true)
                    .GetAwaiter()
                    .GetResult();

                if (response == null)
                {
                    // When the retry also returns nothing, the reference point itself is offered
                    // as the only similar-named place.
                    return new HotelSearchResponseInfo
                    {
                        SimilarNamedPlaces = new List<PlaceInfo>()
                    {
                        new PlaceInfo
                        {
                            Name = addressParameters.ReferencePoint
                        }
                    }
                    };
                }
            }

            return response;
        }

        private async Task<IDictionary<IHotelIdentifier, HotelInfo>> GetHotelRatesInternal(
            IEnumerable<IHotelIdentifier> hotelIdentifiers,
            ISearchParameters searchParameters, CancellationToken token, bool isFastLoading)
        {
            // Cancellation is checked before any argument validation or task creation.
            token.ThrowIfCancellationRequested();

            Guard.ArgumentNull(searchParameters, nameof(searchParameters));

            var hotelIds = hotelIdentifiers.ToList();
            int totalAmount = hotelIds.Count;
            int updatedCount = 0;
            var rates = new ConcurrentDictionary<IHotelIdentifier, HotelInfo>();

            var loadingTracking = new HotelRatesLoadingEventTracking
            {
                SearchParameters = searchParameters,
                ProviderType = ProviderType,
                ProceedItemsAmount = totalAmount,
                IsFastLoading = isFastLoading
            };

            // Per-hotel worker. It measures semaphore wait separately and then counts the load
            // time on the same stopwatch.
            void LoadFor(IHotelIdentifier hotelIdentifier)
            {
                var semaphoreTimer = System.Diagnostics.Stopwatch.StartNew();
                semaphore.Wait(token);
                semaphoreTimer.Stop();
                var semaphoreWaitingTimeSpan = semaphoreTimer.ElapsedMilliseconds;

                // Start resumes without resetting, so the elapsed time later reported covers both
                // the wait and the client call.
                semaphoreTimer.Start();

                try
                {
                    token.ThrowIfCancellationRequested();

                    var hotelInfo = uapiClient.GetHotelRatesAsync(token, hotelIdentifier, searchParameters, isFastLoading)
                        .GetAwaiter()
                        .GetResult();

                    Interlocked.Increment(ref updatedCount);
                    rates.TryAdd(hotelIdentifier, hotelInfo);

                    // A cancellation here comes after the result is stored, but the exception
                    // still fails WhenAll, so the stored rates are not returned and no telemetry
                    // is sent.
                    token.ThrowIfCancellationRequested();
                    // Progress events are raised only for fast loading. Full loads report nothing
                    // until they finish.
                    if (isFastLoading)
                    {
                        OnRateLoadProgressChanged(new ProgressChangedArgs(100 * updatedCount / totalAmount));
                    }

                    if (hotelInfo is HotelRatesTrackingInfo trackingHotelInfo)
                    {
                        semaphoreTimer.Stop();
                        loadingTracking.AddRatesLoadingDuration(
                            new RatesTelemetry(
                                trackingHotelInfo.RatesRetrieveStatistic,
                                semaphoreTimer.ElapsedMilliseconds,
                                semaphoreWaitingTimeSpan,
                                searchParameters.Currency,
                                hotelInfo));
                    }
                }
                finally
                {
                    semaphore.Release();
                }
            }
            // One task is started per hotel up front, and the semaphore limits how many run client
            // calls at the same time.
            await Task.WhenAll(hotelIds.Select(h =>
                Task.Factory.StartNew(() => LoadFor(h), token)).ToList());

            // The same tracking object is sent twice, once through each tracking method.
            statisticTrackingService.TrackEvent(loadingTracking);
            statisticTrackingService.TrackEachEvent(loadingTracking);

            return rates;
        }

        private static void AddCommissionInfo(RateInfo rateInfo, List<RateRuleInfo> rules)
        {
            // Leaves the rules unchanged unless the commission exists, is commissionable and has a
            // percent value.
            if (rateInfo.Commission?.IsCommissionable != true || !rateInfo.Commission?.Percent.HasValue == true)
            {
                return;
            }

            RateRuleInfo ruleInfo = rules.FirstOrDefault(el => el.Name == "COMMISSION");
            if (string.IsNullOrEmpty(ruleInfo?.Rules))
            {
                // With no COMMISSION rule, or one with empty text, a new rule is added. A 12.5
                // percent commission gives " - 12.5%", and 10 gives " - 10%".
                rules.Add(new RateRuleInfo
                {
                    Name = "COMMISSION",
                    Rules = $" - {rateInfo.Commission.Percent.Value:0.##}%"
                });

                return;
            }

            // Existing commission text that already contains any digit is left as is. Otherwise
            // the percent is appended to it.
            if (!DigitPattern.IsMatch(ruleInfo.Rules))
            {
                ruleInfo.Rules += $" - {rateInfo.Commission.Percent.Value:0.##}%";
            }
        }

        /// <summary>
        /// Dispose all disposable resources.
        /// </summary>
        public void Dispose()
        {
            // Disposes the shared semaphore. Loads still running on this instance would then fail
            // on Wait or Release.
            this.semaphore?.Dispose();
        }
    }
}
