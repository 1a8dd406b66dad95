/*
 * Coordinates hotel searches and follow-up loads for one session. Each search entry point runs on
 * a worker thread, counts itself in a shared task counter, and builds parameters through the
 * parameters factory. It then calls GetHotelsWithRates, which runs the hotel search processor,
 * loads details and rates at the same time, merges them and stores the hotels in loadedHotels by
 * identifier. InitProviders must run first, because it creates every provider and the search
 * processor that the other methods call. A search id guarded by syncObject lets background rate
 * reloads drop results from a search that has been replaced, and one replaceable cancellation
 * token is passed to the provider calls that accept one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

using Fenvato.Core.Domain;
using Fenvato.Core.Domain.HotelDetails;
using Fenvato.Core.Events;
using Fenvato.Core.Exceptions;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Hub;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Services.SearchParser.Worldspan;
using Fenvato.Core.Services.TestDataProvider;
using Fenvato.Core.Tracking;
using Fenvato.Core.Tracking.Events;

using Telemetry = Fenvato.Tracking.Telemetry;
using Fenvato.DataServices.NewSearchBookService.SearchParameters;
using Fenvato.DataServices.Location;
using Fenvato.DataServices.NewSearchBookService.Merging;
using Fenvato.DataServices.Helper;

namespace Fenvato.DataServices.NewSearchBookService.Search
{
    /// <summary>
    /// Holds state for one search session, so the same instance must serve both the search and the
    /// later detail, rate, rule and trip-quote calls that look hotels up in loadedHotels.
    /// </summary>
    public class SearchService : ISearchService, IDisposable
    {
        private readonly IProvidersFactory providersFactory;
        private readonly ISearchParametersFactory searchParametersFactory;
        private readonly IMergeStrategy hotelMergeStrategy;
        private readonly IStatisticTrackingService statisticTrackingService;
        private readonly ILaunchParametersService launchParametersService;
        private readonly ILocationService locationService;
        private readonly ILocationDescriptionService locationDescriptionService;
        private readonly ILoyaltyDataProvider loyaltyDataProvider;
        private readonly ILoggingService loggingService;
        /// <summary>
        /// Hotels of the current result, keyed by identifier. A new search clears and refills it,
        /// GetMoreHotels appends to it, and rate, detail and image merges update its values in
        /// place.
        /// </summary>
        private readonly Dictionary<IHotelIdentifier, HotelInfo> loadedHotels;
        /// <summary>
        /// Guards changes to SearchId and the add, filter and snapshot of loadedHotels in
        /// GetHotelsWithRates and in the background rate reload, so a late reload cannot interleave
        /// with those steps.
        /// </summary>
        private readonly object syncObject = new object();
        /// <summary>
        /// Stored once so that InitProviders can unsubscribe and then resubscribe the very same
        /// delegate instance.
        /// </summary>
        private readonly TripQuoteChangedEvent tripQuoteProviderOnTripQuoteChanged;
        /// <summary>
        /// Backing field of SearchId. Assign it through the property so the telemetry context
        /// follows the change.
        /// </summary>
        private Guid searchId;

        /// <summary>
        /// The source and the token are replaced together by RestoreCancellationToken. Methods read
        /// this.token at the moment they call a provider, so a call started after a cancel keeps
        /// getting the cancelled token until the source is replaced.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Cached token of the current source. It must be reassigned whenever the source is
        /// replaced, as the constructor and RestoreCancellationToken do.
        /// </summary>
        private CancellationToken token;

        /// <summary>
        /// Counts running search tasks. IsLoading reads it, and CancelOperations uses it to decide
        /// whether the token can be renewed at once.
        /// </summary>
        private readonly SearchTasksState searchTasksState;

        /// <summary>
        /// While this is true, OnProgressChanged drops every progress notification.
        /// </summary>
        private bool preventProgressUpdate;

        /// <summary>
        /// Created in InitProviders and null until then, which is why CanLoadMoreHotels falls back
        /// to false.
        /// </summary>
        private HotelSearchProcessor hotelSearchProcessor;

        // Services
        private IHotelRateRulesProvider hotelRateRulesProvider;
        /// <summary>
        /// All provider fields are assigned in InitProviders. Members that reach them through ?.
        /// return null or a default when the factory gave back null.
        /// </summary>
        private IUserSettingsProvider userSettingsProvider;
        private ITripQuoteProvider tripQuoteProvider;
        private IReferencesProvider referencesProvider;
        private ITripAdvisorProvider tripAdvisorProvider;
        private IWorldSpanCommandProvider worldSpanCommandProvider;
        private ISearchParametersProvider searchParametersProvider;
        private IHotelDetailsProvider hotelDetailsProvider;
        private IHotelRatesProvider hotelRatesProvider;
        private IHotelAdvertisementDetailsProvider hotelAdvertisementProvider;
        private IHotelDescriptionProvider hotelDescriptionProvider;

        /// <summary>
        /// Only stores the dependencies and prepares empty state. No provider exists until
        /// InitProviders runs.
        /// </summary>
        public SearchService(IProvidersFactory providersFactory,
                            ISearchParametersFactory searchParametersFactory,
                            IMergeStrategy hotelMergeStrategy,
                            IStatisticTrackingService statisticTrackingService,
                            ILaunchParametersService launchParametersService,
                            ILocationService locationService,
                            ILocationDescriptionService locationDescriptionService,
                            ILoyaltyDataProvider loyaltyDataProvider,
                            ILoggingService loggingService)
        {
            this.providersFactory = providersFactory;
            this.searchParametersFactory = searchParametersFactory;
            this.statisticTrackingService = statisticTrackingService;
            this.launchParametersService = launchParametersService;
            this.locationService = locationService;
            this.locationDescriptionService = locationDescriptionService;
            this.loyaltyDataProvider = loyaltyDataProvider;
            this.loggingService = loggingService;

            this.hotelMergeStrategy = hotelMergeStrategy;
            this.loadedHotels = new Dictionary<IHotelIdentifier, HotelInfo>();

            // Each instance starts with an uncancelled source. CancelOperations cancels it and
            // RestoreCancellationToken replaces it.
            this.cancellationTokenSource = new CancellationTokenSource();
            this.token = this.cancellationTokenSource.Token;

            // The lambda drops the provider's sender and re-raises the change with this service as
            // sender, through OnTripQuoteChanged.
            this.tripQuoteProviderOnTripQuoteChanged = (sender, args) => this.OnTripQuoteChanged(args);

            this.searchTasksState = new SearchTasksState();
        }

        #region Public events

        /// <summary>
        /// SearchStarted fires as a search method begins, SearchParametersParsed after its
        /// parameters are built, ProgressChanged on provider progress, NewRatesLoaded after a
        /// background rate reload and TripQuoteChanged when the trip-quote provider reports a
        /// change.
        /// </summary>
        public event SearchStartedEvent SearchStarted;
        public event SearchParametersParsedEvent SearchParametersParsed;
        public event ProgressChangedEvent ProgressChanged;
        public event NewRatesLoadedEvent NewRatesLoaded;
        public event TripQuoteChangedEvent TripQuoteChanged;

        #endregion

        #region Public members

        /// <summary>
        /// True while a search task counted in searchTasksState is running. Rate, detail, image and
        /// rule updates are not counted.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return this.searchTasksState.IsLoading;
            }
        }

        /// <summary>
        /// Answers false until InitProviders has created the search processor.
        /// </summary>
        public bool CanLoadMoreHotels
        {
            get { return this.hotelSearchProcessor?.CanLoadMoreHotels ?? false; }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so callers see later merges and removals.
        /// </summary>
        public IDictionary<IHotelIdentifier, HotelInfo> LoadedHotels
        {
            get { return this.loadedHotels; }
        }

        /// <summary>
        /// Read through the references provider that InitProviders creates.
        /// </summary>
        public List<CurrencyInfo> Currencies
        {
            get { return this.referencesProvider.Currencies; }
        }

        public Dictionary<string, List<HotelBrandInfo>> Brands
        {
            get { return this.referencesProvider.Brands; }
        }

        /// <summary>
        /// Returns the factory's current parameters, which each search method replaces or modifies
        /// before it searches.
        /// </summary>
        public ISearchParameters CurrentSearchParameters
        {
            get { return this.searchParametersFactory.CurrentSearchParameters; }
        }

        public int MaxRateAccessCodesCount
        {
            get { return this.searchParametersFactory.MaxRateAccessCodesCount; }
        }

        /// <summary>
        /// Setting the id also copies it into the telemetry context, so tracked events carry the
        /// active search.
        /// </summary>
        private Guid SearchId
        {
            get => searchId;
            set
            {
                searchId = value;
                Telemetry.Context.SearchId = value.ToString();
            }
        }

        /// <summary>
        /// Must run before any search or rate call. It creates the providers and the search
        /// processor, hooks up the progress and trip-quote events, and initializes the trip-quote
        /// and loyalty providers.
        /// </summary>
        public void InitProviders()
        {
            loggingService.LogInfo();
            // The search and geo-search providers are kept only inside the search processor built
            // below.
            var hotelSearchProvider = this.providersFactory.CreateHotelSearchProvider();
            this.hotelRatesProvider = this.providersFactory.CreateRatesProvider();
            this.hotelDetailsProvider = this.providersFactory.CreateHotelDetailsProvider();
            var geoSearchProvider = this.providersFactory.CreateGeoSearchProvider();
            this.hotelRateRulesProvider = this.providersFactory.CreateRateRulesProvider();
            this.userSettingsProvider = this.providersFactory.CreateUserSettingsProvider();
            this.tripQuoteProvider = this.providersFactory.CreateTripQuoteProvider();
            this.referencesProvider = this.providersFactory.CreateReferencesProvider();
            this.tripAdvisorProvider = this.providersFactory.CreateTripAdvisorProvider();
            this.hotelDescriptionProvider = this.providersFactory.CreateHotelDescriptionProvider();
            this.searchParametersProvider = this.providersFactory.CreateSearchParametersProvider();
            this.worldSpanCommandProvider = this.providersFactory.CreateDirectCommandProvider();
            this.hotelAdvertisementProvider = this.providersFactory.CreateHotelAdvertisementDetailsProvider();

            // Rate and detail loading progress both reach listeners through this service's
            // ProgressChanged event.
            this.hotelRatesProvider.RateLoadProgressChanged += (sender, args) =>
            {
                OnProgressChanged(args);
            };

            this.hotelDetailsProvider.DetailsLoadProgressChangedEvent += (sender, args) =>
            {
                OnProgressChanged(args);
            };

            // Setup Trip Quotes
            if (this.tripQuoteProvider != null)
            {
                // Removing the stored delegate first means a repeated InitProviders call leaves a
                // single subscription on a provider that was already hooked up.
                this.tripQuoteProvider.TripQuoteChanged -= this.tripQuoteProviderOnTripQuoteChanged;
                this.tripQuoteProvider.TripQuoteChanged += this.tripQuoteProviderOnTripQuoteChanged;
                this.tripQuoteProvider.Initialize();
            }

            this.hotelSearchProcessor = new HotelSearchProcessor(hotelSearchProvider, geoSearchProvider, 
                statisticTrackingService, locationDescriptionService, launchParametersService, loggingService);

            // The loyalty provider is initialized here, and CancelOperations releases it.
            this.loyaltyDataProvider.Initialize();
        }

        /// <summary>
        /// A null hotel yields an empty result whose Hotels stays unset. Otherwise the call defers
        /// to the list overload.
        /// </summary>
        public async Task<HotelSearchResult> UpdateHotelDetails(HotelInfo hotel)
        {
            loggingService.LogInfo();
            var hotelSearchResult = new HotelSearchResult();

            if (hotel == null)
            {
                return await Task.FromResult(hotelSearchResult);
            }

            return await this.UpdateHotelDetails(new List<HotelInfo> { hotel });
        }

        /// <summary>
        /// Fills details into the hotel objects passed in. It fetches only identifiers that are not
        /// in loadedHotels and reuses loaded entries for the rest. Any exception is logged and
        /// tracked, and a result without Hotels is returned.
        /// </summary>
        public async Task<HotelSearchResult> UpdateHotelDetails(List<HotelInfo> hotels)
        {
            loggingService.LogInfo();

            return await Task.Run(async () =>
            {
                var searchResult = new HotelSearchResult();

                try
                {
                    // Null or empty input returns a result without Hotels.
                    if (hotels == null || !hotels.Any())
                    {
                        return searchResult;
                    }

                    // Example: requested identifiers A, B, A with A already loaded give the
                    // distinct list A, B, and only B needs a reload.
                    var loadedRateCodes = this.LoadedHotels.Keys;
                    var rateCodes = hotels.Select(x => x.HotelIdentifier).Distinct().ToList();
                    var rateCodesNeedReload = rateCodes.Except(loadedRateCodes).ToList();

                    // If every requested hotel is already loaded, nothing is merged and Hotels
                    // stays unset.
                    if (!rateCodesNeedReload.Any())
                    {
                        return searchResult;
                    }

                    // Take hotels ready to replace (already loaded details) first
                    var alreadyLoadedDetails = this.LoadedHotels
                        .Join(rateCodes, ldHotel => ldHotel.Key, rqIdent => rqIdent, (ldHotel, rqIdent) => ldHotel)
                        .ToList();

                    // Details are fetched only for the missing identifiers, and a null Details map
                    // is treated as empty.
                    var loadedDetails = (await this.hotelDetailsProvider.GetHotelDetails(rateCodesNeedReload,
                                                                this.CurrentSearchParameters, this.token)).Details
                                                                    ?? new Dictionary<IHotelIdentifier, HotelInfo>();

                    // concatenate hotels from fullSearch with hotels we already have details for
                    // and fill their details
                    loadedDetails = loadedDetails.Concat(alreadyLoadedDetails).ToDictionary(x => x.Key, x => x.Value);
                    // The fetched details plus the matching loaded entries are merged into the
                    // caller's hotel objects, which then become the result.
                    this.hotelMergeStrategy.MergeDetails(hotels, loadedDetails);
                    searchResult.Hotels = hotels;
                }
                catch (Exception exception)
                {
                    loggingService.LogError(exception);
                    Telemetry.Tracker.TrackError(exception, nameof(SearchService));
                }

                return searchResult;
            });
        }

        /// <summary>
        /// Looks up the rate by plan type in the hotel's own currency. Without a match it returns a
        /// failed result, with no provider call and no tracking.
        /// </summary>
        public async Task<IAddingToTripQuoteResult> AddToTripQuote(IHotelIdentifier hotelIdentifier, string ratePlan)
        {
            loggingService.LogInfo();
            RateInfo rate = this.GetRate(hotelIdentifier, ratePlan);

            if (rate == null)
            {
                return new AddingToTripQuoteResult { IsSuccess = false };
            }

            ISearchParameters searchParameters = this.searchParametersFactory.CurrentSearchParameters;

            IAddingToTripQuoteResult result =
                await this.tripQuoteProvider.AddToTripQuote(searchParameters, hotelIdentifier, rate);

            // Success and any error message are tracked. An empty message is passed as a null
            // list.
            var eventTracking = new AddToTripQuoteEventTracking
                                                    {
                                                        HotelId = hotelIdentifier,
                                                        RatePlanType = ratePlan,
                                                        IsSuccess = result.IsSuccess
                                                    };

            var trackingErrorMessageList = string.IsNullOrEmpty(result.ErrorMessage)
                                                    ? null : new List<string> { result.ErrorMessage };

            this.statisticTrackingService.TrackEvent(eventTracking, trackingErrorMessageList);

            return result;
        }

        /// <summary>
        /// Returns an empty list when no trip-quote provider was created.
        /// </summary>
        public IEnumerable<TripQuote> GetTripQuotes(bool lightweight = false)
        {
            loggingService.LogInfo();
            if (this.tripQuoteProvider == null)
            {
                return new List<TripQuote>();
            }

            return this.tripQuoteProvider.GetTripQuotes(lightweight);
        }

        /// <summary>
        /// Passes the quotes straight to the trip-quote provider created in InitProviders.
        /// </summary>
        public void RemoveFromTripQuote(IEnumerable<TripQuote> tripQuotes)
        {
            loggingService.LogInfo();
            this.tripQuoteProvider.RemoveFromTripQuote(tripQuotes);
        }

        /// <summary>
        /// Rebuilds the current parameters with new dates and a new adult count for one hotel, then
        /// runs a new search. The counter is decremented in finally, so IsLoading clears even when
        /// the search throws.
        /// </summary>
        public async Task<HotelSearchResult> GetHotelWithNewAvailabilityData(IHotelIdentifier hotelIdentifier,
                                                                   ISearchParameters messageNewSearchParameters)
        {
            loggingService.LogInfo();
            return await Task.Run(async () =>
            {
                this.searchTasksState.IncrementLoadHotelTaskCounter();
                this.OnSearchStarted();

                try
                {
                    var searchParameters = this.searchParametersFactory.ReplaceCurrentParametersWithAvailabilityData(
                        hotelIdentifier, messageNewSearchParameters.CheckinDate,
                        messageNewSearchParameters.CheckoutDate,
                        messageNewSearchParameters.NumberOfAdults);

                    // Reports the search type of the factory's current parameters.
                    this.OnSearchParametersParsed(searchParametersFactory.CurrentSearchParameters.SearchType);

                    return await this.GetHotelsWithRates(searchParameters);
                }
                finally
                {
                    this.searchTasksState.DecrementLoadHotelTaskCounter();
                }
            });
        }

        /// <summary>
        /// When the hotel is loaded but lacks a rating or a review count, location data is fetched
        /// first to fill those fields. In both branches the reviews come from the provider.
        /// </summary>
        public List<ITripAdvisorReview> GetTripAdvisorReviews(IHotelIdentifier hotelIdentifier, string tripAdvisorId)
        {
            loggingService.LogInfo();

            if (this.loadedHotels.TryGetValue(hotelIdentifier, out var hotel)
                && (hotel.Rating?.TripAdvisorRating == null || hotel.Rating?.TripAdvisorReviews == null))
            {
                var trripAdvisor = this.tripAdvisorProvider.GetTripAdvisorDataByLocation(tripAdvisorId);

                if (hotel.Rating == null)
                {
                    hotel.Rating = new RatingInfo();
                }

                // A missing response or field keeps the hotel's existing value instead of clearing
                // it.
                hotel.Rating.TripAdvisorRating = trripAdvisor?.rating ?? hotel.Rating.TripAdvisorRating;
                hotel.Rating.TripAdvisorReviews = trripAdvisor?.num_reviews ?? hotel.Rating.TripAdvisorReviews;

                return this.tripAdvisorProvider?.GetReviewsTripAdvisorByLocation(tripAdvisorId);
            }
            else
            {
                return this.tripAdvisorProvider?.GetReviewsTripAdvisorByLocation(tripAdvisorId);
            }
        }

        /// <summary>
        /// Uses the check-in date of the current parameters, and returns null when no description
        /// provider exists.
        /// </summary>
        public List<string> GetHotelDescription(string hotelIdentifier, string hotelDescriptionKeyword)
        {
            loggingService.LogInfo();
            return this.hotelDescriptionProvider?.GetHotelDescription(hotelIdentifier,
                                                            hotelDescriptionKeyword, this.CurrentSearchParameters.CheckinDate);
        }

        public ReadOnlyCollection<string> GetHotelAdvertisementDetails(string commandText)
        {
            loggingService.LogInfo();
            return this.hotelAdvertisementProvider?.GetHotelAdvertisementDetails(commandText);
        }

        public List<HotelDescriptionType> GetHotelDescriptionIndex(string hotelIdentifier)
        {
            loggingService.LogInfo();
            return this.hotelDescriptionProvider?.GetHotelDescriptionIndex(hotelIdentifier);
        }

        /// <summary>
        /// Disposes the old source and creates a new one, so later provider calls get an
        /// uncancelled token. Tasks that already hold the old token stay cancelled.
        /// </summary>
        public void RestoreCancellationToken()
        {
            loggingService.LogInfo();
            this.cancellationTokenSource.Dispose();
            this.cancellationTokenSource = new CancellationTokenSource();
            this.token = this.cancellationTokenSource.Token;
        }

        /// <summary>
        /// Parses a terminal entry into new parameters, sets the given search type on them, then
        /// searches.
        /// </summary>
        public async Task<HotelSearchResult> GetHotelsWithRatesByTerminalEntry(string terminalEntry,
            SearchTypes searchType)
        {
            loggingService.LogInfo();
            return await Task.Run(async () =>
            {
                this.searchTasksState.IncrementLoadHotelTaskCounter();
                this.OnSearchStarted();

                ISearchParameters searchParameters;
                HotelSearchResult searchResult;

                try
                {
                    searchParameters = this.searchParametersFactory.GetNewSearchParametersTerminalEntry(terminalEntry);
                    searchParameters.SearchType = searchType;

                    this.OnSearchParametersParsed(searchType);

                    searchResult = await this.GetHotelsWithRates(searchParameters);
                }
                finally
                {
                    // The counter drops in finally, but the lifetime event below is sent only when
                    // the search returns without throwing.
                    this.searchTasksState.DecrementLoadHotelTaskCounter();
                }

                // Sends the one-time search lifetime event with the parameters just used.
                this.SendTotalSearchTime(searchParameters);

                return searchResult;
            });
        }

        public async Task<HotelSearchResult> GetHotelsWithRatesByLocation(DescriptiveLocation location, SearchTypes searchType, bool isSimilarNamesSearch)
        {
            loggingService.LogInfo();
            return await Task.Run(async () =>
            {
                this.searchTasksState.IncrementLoadHotelTaskCounter();
                this.OnSearchStarted();

                ISearchParameters searchParameters;
                HotelSearchResult searchResult;

                try
                {
                    // The factory builds new parameters from the location, search type and
                    // similar-names flag, and the given type is reported.
                    searchParameters = this.searchParametersFactory.GetNewSearchParametersLocation(location, searchType, isSimilarNamesSearch);
                    this.OnSearchParametersParsed(searchType);

                    searchResult = await this.GetHotelsWithRates(searchParameters);
                }
                finally
                {
                    this.searchTasksState.DecrementLoadHotelTaskCounter();
                }

                this.SendTotalSearchTime(searchParameters);

                return searchResult;
            });
        }

        /// <summary>
        /// Searches with the factory's new default parameters and reports CityCode as the search
        /// type.
        /// </summary>
        public async Task<HotelSearchResult> GetHotelsWithRatesDefault()
        {
            loggingService.LogInfo();
            return await Task.Run(async () =>
            {
                this.searchTasksState.IncrementLoadHotelTaskCounter();
                this.OnSearchStarted();

                ISearchParameters searchParameters;
                HotelSearchResult searchResult;

                try
                {
                    searchParameters = this.searchParametersFactory.GetNewSearchParameters();
                    this.OnSearchParametersParsed(SearchTypes.CityCode);

                    searchResult = await this.GetHotelsWithRates(searchParameters);
                }
                finally
                {
                    this.searchTasksState.DecrementLoadHotelTaskCounter();
                }

                this.SendTotalSearchTime(searchParameters);

                return searchResult;
            });
        }

        /// <summary>
        /// Pages in more hotels with the current parameters. Passing isNewSearch as false keeps the
        /// SearchId and appends to loadedHotels instead of replacing it. No SearchStarted or parsed
        /// event is raised.
        /// </summary>
        public async Task<HotelSearchResult> GetMoreHotels()
        {
            loggingService.LogInfo();
            return await Task.Run(async () =>
            {
                this.searchTasksState.IncrementLoadHotelTaskCounter();

                ISearchParameters searchParameters;
                HotelSearchResult searchResult;

                try
                {
                    searchParameters = searchParametersFactory.CurrentSearchParameters;
                    searchResult = await this.GetHotelsWithRates(searchParameters, false);
                }
                finally
                {
                    this.searchTasksState.DecrementLoadHotelTaskCounter();
                }

                this.SendTotalSearchTime(searchParameters);

                return searchResult;
            });
        }

        /// <summary>
        /// This method, the availability search and the nearby search do not call
        /// SendTotalSearchTime, unlike the other search entry points.
        /// </summary>
        public async Task<HotelSearchResult> GetHotelsWithRatesByUpdatingTerminalEntry(string terminalEntry)
        {
            loggingService.LogInfo();
            return await Task.Run(async () =>
            {
                this.searchTasksState.IncrementLoadHotelTaskCounter();
                this.OnSearchStarted();
                try
                {
                    var searchParameters = this.searchParametersFactory.GetNewSearchParametersByUpdatingCommand(terminalEntry);

                    this.OnSearchParametersParsed(SearchTypes.CityCode);

                    return await this.GetHotelsWithRates(searchParameters);
                }
                finally
                {
                    this.searchTasksState.DecrementLoadHotelTaskCounter();
                }
            });
        }

        /// <summary>
        /// Applies the given rate access codes to the parameters through the factory, then runs a
        /// new search.
        /// </summary>
        public async Task<HotelSearchResult> GetHotelsWithRatesByUpdatingRateCodes(List<IRateAccessCode> rateCodes)
        {
            loggingService.LogInfo();
            return await Task.Run(async () =>
            {
                this.searchTasksState.IncrementLoadHotelTaskCounter();
                OnSearchStarted();

                ISearchParameters searchParameters;
                HotelSearchResult searchResult;

                try
                {
                    searchParameters = this.searchParametersFactory.
                        ModifySearchParametersWithRateCodeChunks(rateCodes);
                    OnSearchParametersParsed(searchParameters.SearchType);

                    searchResult = await this.GetHotelsWithRates(searchParameters);
                }
                finally
                {
                    this.searchTasksState.DecrementLoadHotelTaskCounter();
                }

                this.SendTotalSearchTime(searchParameters);

                return searchResult;
            });
        }

        /// <summary>
        /// Rebuilds the parameters with the travel screen preferences on or off, then runs a new
        /// search.
        /// </summary>
        public async Task<HotelSearchResult> GetHotelForTravelScreenPreferences(bool travelScreenPreferencesEnabled)
        {
            loggingService.LogInfo();

            return await Task.Run(async () =>
            {
                this.searchTasksState.IncrementLoadHotelTaskCounter();
                OnSearchStarted();

                ISearchParameters searchParameters;
                HotelSearchResult searchResult;

                try
                {
                    searchParameters = this.searchParametersFactory
                            .ModifySearchParametersWithTravelscreenPreferences(travelScreenPreferencesEnabled);

                    OnSearchParametersParsed(searchParameters.SearchType);

                    searchResult = await this.GetHotelsWithRates(searchParameters);
                }
                finally
                {
                    this.searchTasksState.DecrementLoadHotelTaskCounter();
                }

                this.SendTotalSearchTime(searchParameters);

                return searchResult;
            });
        }

        /// <summary>
        /// Reprices every loaded hotel in the given currency, without counting toward IsLoading.
        /// The fast rate call is tried first, and when it starts without error a full background
        /// reload is scheduled for all loaded hotels.
        /// </summary>
        public async Task<IEnumerable<HotelInfo>> UpdateRatesAllHotels(string currency)
        {
            loggingService.LogInfo();

            return await Task.Run(async () =>
            {
                // Keys is a live view of loadedHotels and is passed to the providers as it is.
                var rateCodes = this.loadedHotels.Keys;

                var searchParameters = this.searchParametersFactory.ModifyCurrentSearchParametersWithCurrency(currency);

                IDictionary<IHotelIdentifier, HotelInfo> rates;
                bool isFastLoadingSuccessfully;

                try
                {
                    rates = await this.hotelRatesProvider.GetHotelRatesFast(rateCodes, searchParameters, this.token);
                    isFastLoadingSuccessfully = true;
                }
                catch (NotImplementedException nie)
                {
                    // Only a NotImplementedException switches to the full rate call. Any other
                    // exception leaves the task faulted for the caller.
                    loggingService.LogError(nie);
                    // If fast method is not implemented we should use full method
                    isFastLoadingSuccessfully = false;
                    rates = await this.hotelRatesProvider.GetHotelRates(rateCodes, searchParameters, this.token);
                }

                // Rates are merged into loadedHotels with the flag set to true, as in the
                // single-hotel merges. The background reload passes false.
                this.hotelMergeStrategy.MergeRates(this.loadedHotels, rates, searchParameters, true);

                if (isFastLoadingSuccessfully)
                {
                    this.TryToReloadRatesInBackgroundForAll(searchParameters, this.SearchId);
                }

                // Returns the live values collection of loadedHotels.
                return this.loadedHotels.Values;
            });
        }

        /// <summary>
        /// Requires the hotel to be loaded. It gets parameters for the given currency from the
        /// factory, fetches that one hotel's rates, merges them into loadedHotels and returns the
        /// stored entry.
        /// </summary>
        public async Task<HotelInfo> UpdateRatesOneHotel(IHotelIdentifier hotelIdentifier, string currency)
        {
            loggingService.LogInfo();
            return await Task.Run(async () =>
            {
                // Throws ArgumentException naming the chain and property when the stored entry is
                // null.
                if (this.loadedHotels?[hotelIdentifier] == null)
                {
                    throw new ArgumentException("Hotel with code " + hotelIdentifier.HotelChain + " / "
                                                                   + hotelIdentifier.PropertyIdentifier + " is not loaded");
                }

                ISearchParameters searchParameters = searchParametersFactory.GetCopyOfSearchParametersWithCurrency(currency);

                var hotelsWithRates = await this.hotelRatesProvider.GetHotelRates(new List<IHotelIdentifier> { hotelIdentifier },
                                                                            searchParameters, this.token);

                this.hotelMergeStrategy.MergeRates(this.loadedHotels, hotelsWithRates, searchParameters, true);

                return this.loadedHotels[hotelIdentifier];
            });
        }

        /// <summary>
        /// Fetches rates for one loaded hotel without merging them. It returns the list for the
        /// requested currency, or an empty RateList when the response lacks that hotel or currency.
        /// </summary>
        public async Task<RateList> GetHotelRates(IHotelIdentifier hotelIdentifier, string currency)
        {
            loggingService.LogInfo();
            return await Task.Run(async () =>
            {
                if (this.loadedHotels?[hotelIdentifier] == null)
                {
                    throw new ArgumentException("Hotel with code " + hotelIdentifier.HotelChain + " / "
                                                                   + hotelIdentifier.PropertyIdentifier + " is not loaded");
                }

                ISearchParameters searchParameters = searchParametersFactory.GetCopyOfSearchParametersWithCurrency(currency);

                var hotelsWithRates = await this.hotelRatesProvider.GetHotelRates(new List<IHotelIdentifier> { hotelIdentifier },
                                                                             searchParameters, this.token);

                if (hotelsWithRates?.TryGetValue(hotelIdentifier, out HotelInfo hotel) == true
                            && hotel.RatesByCurrency.ContainsKey(currency))
                {
                    return hotel.RatesByCurrency[currency];
                }

                return new RateList(); // fallback
            });
        }

        /// <summary>
        /// Keeps asking for more rates with the continuation tokens until a round adds rates or no
        /// tokens remain, then returns the loaded entry.
        /// </summary>
        public async Task<HotelInfo> LoadMoreRatesOneHotel(IHotelIdentifier hotelIdentifier, string currency)
        {
            loggingService.LogInfo();
            return await Task.Run(async () =>
            {
                HotelInfo hotel = this.loadedHotels?[hotelIdentifier];
                if (hotel == null)
                {
                    throw new ArgumentException("Hotel with code " + hotelIdentifier.HotelChain + " / "
                                                                   + hotelIdentifier.PropertyIdentifier + " is not loaded");
                }

                ISearchParameters searchParameters = searchParametersFactory.GetCopyOfSearchParametersWithCurrency(currency);

                bool loadMore;
                do
                {
                    // Precondition: the hotel must already hold a rate list under this currency
                    // key, otherwise the indexer throws.
                    RateList rateList = hotel.RatesByCurrency[currency];
                    int? oldRateCount = rateList?.Count;
                    List<RateReference> moreRatesTokens = rateList?.MoreRatesTokens;

                    var hotelsWithRates = await this.hotelRatesProvider.GetMoreHotelRates(hotelIdentifier,
                        searchParameters, moreRatesTokens, this.token);

                    hotelMergeStrategy.MergeRates(loadedHotels, hotelsWithRates, searchParameters, true);
                    rateList = hotel.RatesByCurrency[currency];
                    // Example: 10 rates and 2 tokens before, then 10 rates and 1 token after gives
                    // an unchanged count with tokens left, so another round runs. If the count
                    // reaches 15 the loop stops. A null list stops it because a null token count
                    // compares as false.
                    loadMore = rateList?.Count == oldRateCount && rateList?.MoreRatesTokens?.Count > 0;
                }
                while (loadMore);

                return this.loadedHotels[hotelIdentifier];
            });
        }

        /// <summary>
        /// Builds parameters around a loaded hotel and runs a new search, which replaces
        /// loadedHotels with the nearby results.
        /// </summary>
        public async Task<HotelSearchResult> GetNearbyHotels(IHotelIdentifier hotelIdentifier)
        {
            loggingService.LogInfo();
            return await Task.Run(async () =>
            {
                this.searchTasksState.IncrementLoadHotelTaskCounter();
                OnSearchStarted();

                try
                {
                    HotelInfo hotel = this.loadedHotels?[hotelIdentifier];
                    if (hotel == null)
                    {
                        throw new ArgumentException("Hotel with code " + hotelIdentifier.HotelChain + " / "
                                                                       + hotelIdentifier.PropertyIdentifier + " is not loaded");
                    }

                    var searchParameters = this.searchParametersFactory.GetCopySearchParametersNearby(hotel);

                    var searchResult = await this.GetHotelsWithRates(searchParameters);

                    return searchResult;
                }
                finally
                {
                    this.searchTasksState.DecrementLoadHotelTaskCounter();
                }
            });
        }

        /// <summary>
        /// Returns null when the rate already has rules. Otherwise it loads them, and in finally it
        /// tracks a rate-rules event whenever a rate is known, even if loading threw.
        /// </summary>
        public async Task<RateInfo> LoadRateRules(IHotelIdentifier hotelIdentifier, string ratePlan)
        {
            loggingService.LogInfo();
            return await Task.Run(async () =>
            {
                // The rate is looked up in the hotel's own currency by plan type, and may be null.
                RateInfo rate = this.GetRate(hotelIdentifier, ratePlan);
                if (rate?.RateRules != null && rate.RateRules.Any())
                {
                    return null;
                }

                RateInfo rateWithRules = rate;
                try
                {
                    rateWithRules = await this.hotelRateRulesProvider.LoadRateRules(hotelIdentifier, rate, 
                        CurrentSearchParameters, this.token);
                    return rateWithRules;
                }
                catch (RateRulesLoadingException exception)
                {
                    // Both catch blocks log, track and rethrow, so callers still see the
                    // exception.
                    loggingService.LogError(exception);
                    Telemetry.Tracker.TrackError(exception);
                    throw;
                }
                catch (Exception exception)
                {
                    loggingService.LogError(exception);
                    Telemetry.Tracker.TrackError(exception);
                    throw;
                }
                finally
                {
                    // After a failure this still holds the rate that was looked up, so the attempt
                    // is tracked with it. With no rate found, nothing is tracked.
                    if (rateWithRules != null)
                    {
                        var eventTracking = new RateRulesLoadingEventTracking(new RateRulesTelemetry(hotelIdentifier, rateWithRules));
                        eventTracking.ProviderType = this.hotelRateRulesProvider.ProviderType;
                        eventTracking.SearchParameters = this.CurrentSearchParameters;
                        this.statisticTrackingService.TrackEvent(eventTracking);
                    }
                }
            });
        }

        /// <summary>
        /// Merges the fetched images into loadedHotels and returns that hotel's stored entry.
        /// </summary>
        public async Task<HotelInfo> GetImages(IHotelIdentifier hotelIdentifier)
        {
            loggingService.LogInfo();
            return await Task.Run(async () =>
            {
                List<MediaInfo> images = await this.hotelDetailsProvider.GetImages(hotelIdentifier, this.token);
                this.hotelMergeStrategy.MergeImages(hotelIdentifier, this.loadedHotels, images);

                return this.loadedHotels[hotelIdentifier];
            });
        }

        public IUserSettings GetUserSettings()
        {
            loggingService.LogInfo();
            return this.userSettingsProvider?.GetUserSettings();
        }

        /// <summary>
        /// Cancels the shared token. While searches are still counted, the cancelled token stays
        /// until RestoreCancellationToken is called; otherwise it is renewed at once. The loyalty
        /// provider is released in both cases.
        /// </summary>
        public void CancelOperations()
        {
            loggingService.LogInfo();

            this.cancellationTokenSource.Cancel();

            if (!this.searchTasksState.IsLoading)
            {
                RestoreCancellationToken();
            }

            this.loyaltyDataProvider?.Release();
        }

        public XmlDocument GetLoyaltyData()
        {
            loggingService.LogInfo();

            return this.loyaltyDataProvider.GetLoyaltyData();
        }

        public bool CheckProviderAccessibility()
        {
            loggingService.LogInfo();

            // Reports the provider as accessible when no command provider exists.
            return this.worldSpanCommandProvider?.CheckProviderAccessibility() ?? true;
        }

        /// <summary>
        /// A provider that does not implement validation is treated as accepting every entry, with
        /// a null message.
        /// </summary>
        public bool ValidateSearchTerminalEntry(string terminalEntry, out string validationMessage)
        {
            loggingService.LogInfo();
            try
            {
                return searchParametersProvider.ValidateParameters(terminalEntry, out validationMessage);
            }
            catch (NotImplementedException exception)
            {
                loggingService.LogError(exception);
                validationMessage = null;
                return true;
            }
        }

        #endregion

        #region Protected members

        /// <summary>
        /// All progress is dropped while preventProgressUpdate is set.
        /// </summary>
        protected virtual void OnProgressChanged(ProgressChangedArgs args)
        {
            loggingService.LogInfo();

            if (this.preventProgressUpdate)
            {
                return;
            }

            this.ProgressChanged?.Invoke(this, args);
        }

        protected virtual void OnSearchStarted()
        {
            loggingService.LogInfo();

            this.SearchStarted?.Invoke();
        }

        protected virtual void OnSearchParametersParsed(SearchTypes searchType)
        {
            loggingService.LogInfo();

            this.SearchParametersParsed?.Invoke(searchType);
        }

        protected virtual void OnTripQuoteChanged(TripQuoteChangedArgs args)
        {
            loggingService.LogInfo();

            this.TripQuoteChanged?.Invoke(this, args);
        }

        #endregion

        #region Private members

        /// <summary>
        /// Core of every search. In test load mode it returns stored data. Otherwise it runs the
        /// processor, loads details and rates at the same time, merges them, replaces or extends
        /// loadedHotels, filters by maximum price and, when the fast rate call was used, schedules
        /// a background reload.
        /// </summary>
        private async Task<HotelSearchResult> GetHotelsWithRates(ISearchParameters searchParameters, bool isNewSearch = true)
        {
            loggingService.LogInfo();
            var launchParameters = launchParametersService.LaunchParameters;

            // In test load mode no provider is called, and an empty store throws.
            if (launchParameters != null
                && launchParameters.TestProviderMode == TestProviderMode.Load)
            {
                var hotelSearchResult = TestProviderHandler.ReadHotelsSearchResult();

                if (hotelSearchResult == null)
                {
                    throw new Exception("Test Provider Data is Empty");
                }

                return hotelSearchResult;
            }

            // Progress is reset to 0 before searching. The value 0 with true is sent afterwards
            // unless the token is cancelled.
            this.OnProgressChanged(new ProgressChangedArgs(0, false));

            // Only a new search gets a new id, which makes background reloads of the previous
            // search discard their results.
            if (isNewSearch)
            {
                lock (this.syncObject)
                {
                    this.SearchId = Guid.NewGuid();
                }
            }

            // The launch point is reset in finally, so a search that throws does not leave it set.
            this.launchParametersService.SetCurrentSearchLaunchPointFromSearchType(searchParameters.SearchType);
            HotelSearchResult searchResult;
            try
            {
                searchResult = this.hotelSearchProcessor.SearchHotels(searchParameters, this.token);
            }
            finally
            {
                launchParametersService.ResetCurrentSearchLaunchPoint();
            }

            var similarPlaces = searchResult?.SimilarPlaces;

            // Similar places short-circuit the search: only they are returned, and loadedHotels is
            // left untouched.
            if (similarPlaces != null)
            {
                return new HotelSearchResult { SimilarPlaces = similarPlaces };
            }

            var newHotels = searchResult?.Hotels ?? new List<HotelInfo>();
            var rateAccessCodesWithHotels = searchResult?.RateAccessCodesWithHotels;
            var rateAccessCodesWithoutHotels = searchResult?.RateAccessCodesWithoutHotels;

            if (!this.token.IsCancellationRequested)
            {
                OnProgressChanged(new ProgressChangedArgs(0, true));
            }

            var hotelIdenfifiers = newHotels?.Select(i => i.HotelIdentifier).ToList() ?? new List<IHotelIdentifier>();

            // Details and rates are started together and awaited with WhenAll below.
            var getDetailsTask = this.hotelDetailsProvider
                .GetHotelDetails(hotelIdenfifiers, searchParameters, this.token);

            bool isFastLoadingSuccessfully;
            Task<IDictionary<IHotelIdentifier, HotelInfo>> getRatesTask;
            try
            {
                getRatesTask = this.hotelRatesProvider.GetHotelRatesFast(hotelIdenfifiers, searchParameters, this.token);
                isFastLoadingSuccessfully = true;
            }
            catch (NotImplementedException nie)
            {
                loggingService.LogError(nie);
                // If fast method is not implemented we should use full method
                isFastLoadingSuccessfully = false;
                getRatesTask = this.hotelRatesProvider.GetHotelRates(hotelIdenfifiers, searchParameters,
                                                                     this.token);
            }

            await Task.WhenAll(getRatesTask, getDetailsTask);

            var loadedDetails = getDetailsTask.Result;
            // Details that failed to load are not merged, and their failure message is added to
            // the result at the end.
            if (loadedDetails.Success)
            {
                this.hotelMergeStrategy.MergeDetails(newHotels, loadedDetails.Details);
            }

            // Rates are merged with the factory's current parameters rather than with the
            // searchParameters argument.
            this.hotelMergeStrategy.MergeRates(newHotels, getRatesTask.Result, CurrentSearchParameters);

            List<HotelInfo> hotelResult;
            // The add, filter and snapshot run under one lock so a background reload cannot change
            // loadedHotels in between.
            lock (this.syncObject)
            {
                this.AddFoundHotelsToLoaded(newHotels, isNewSearch);

                // Passing true drops hotels whose rates were all above the price limit.
                this.FilterOutRatesAndHotels(CurrentSearchParameters, this.loadedHotels, true);

                hotelResult = this.loadedHotels.Values.ToList();
            }

            // When the current parameters have no city code, it is derived from the first hotel
            // that has a city.
            if (String.IsNullOrEmpty(CurrentSearchParameters.HotelAddressParameters.CityCode))
            {
                this.FillHotelAddressParameters(CurrentSearchParameters.HotelAddressParameters, hotelResult);
            }

            if (isFastLoadingSuccessfully)
            {
                // Only the hotels found by this call are reloaded, tagged with the current search
                // id.
                this.TryToReloadRatesInBackground(CurrentSearchParameters, newHotels, this.SearchId);
            }

            // This runs only for the GDS provider value checked here, with geo coordinates
            // present, on a search that is not a geocode search, and only when the processor
            // flagged a new search.
            if ((launchParametersService.LaunchParameters?.GdsProvider == "1P")
                && (searchParameters.GeoCoordinatesForSearch != null)
                && (searchParameters.SearchType != SearchTypes.Geocode))
            {
               if ((searchResult?.IsNewSearch).GetValueOrDefault())
               {
                   HotelSearchParser1P.UpdateWorldspanUnsupportedModifiersMessage(searchParameters,
                        CurrentSearchParameters.TerminalEntry);
               }
            }

            var result = new HotelSearchResult
            {
                Hotels = hotelResult,
                SearchLimitations = searchParameters.SearchParametersWarning,
                IsNewSearch = isNewSearch,
                RateAccessCodesWithHotels = rateAccessCodesWithHotels,
                RateAccessCodesWithoutHotels = rateAccessCodesWithoutHotels,
                TravelScreenPreferenceType = searchResult?.TravelScreenPreferenceType,
                AdvertisingHeadlines = searchResult?.AdvertisingHeadlines
            };

            // In test save mode the finished result is stored for later load-mode runs.
            if (launchParametersService.LaunchParameters?.TestProviderMode != null
                && launchParametersService.LaunchParameters.TestProviderMode
                == TestProviderMode.Save)
            {
                TestProviderHandler.WriteHotelsSearchResult(result);
            }

            if (!loadedDetails.Success)
            {
                result.AddFailureMessage(loadedDetails.FailureMessage);
            }

            return result;
        }

        /// <summary>
        /// Takes the first hotel whose contact has a city code or name. When only the name exists,
        /// the code is looked up from the name. State and city are filled only if they are blank.
        /// </summary>
        private void FillHotelAddressParameters(IAddressParameters hotelAddressParameters, List<HotelInfo> resultHotels)
        {
            loggingService.LogInfo();

            var requestedCity = resultHotels.FirstOrDefault(el => el.Contact != null
                                && (!string.IsNullOrEmpty(el.Contact.CityCode) || !string.IsNullOrEmpty(el.Contact.CityName)))?.Contact;

            if (requestedCity != null)
            {
                hotelAddressParameters.CityCode = (!string.IsNullOrEmpty(requestedCity.CityCode))
                                ? requestedCity.CityCode : locationService.GetLocationCodeByCityName(requestedCity.CityName);

                if (string.IsNullOrWhiteSpace(hotelAddressParameters.State))
                {
                    hotelAddressParameters.State = requestedCity.StateCode;
                }

                if (string.IsNullOrWhiteSpace(hotelAddressParameters.City))
                {
                    hotelAddressParameters.City = requestedCity.CityName;
                }
            }
        }

        /// <summary>
        /// A new search replaces the dictionary. Paging appends only identifiers not yet loaded,
        /// shifts their line numbers past the existing ones and marks only them as new.
        /// </summary>
        private void AddFoundHotelsToLoaded(IEnumerable<HotelInfo> newHotels, bool isNewSearch)
        {
            loggingService.LogInfo();

            if (isNewSearch)
            {
                loadedHotels.Clear();

                foreach (var h in newHotels)
                {
                    // Add throws when one result contains the same identifier twice.
                    loadedHotels.Add(h.HotelIdentifier, h);
                }
            }
            else
            {
                var hotelsValues = loadedHotels.Values;

                foreach (var x in hotelsValues)
                {
                    x.IsNew = false;
                }

                // Example: with loaded line numbers up to 20, an incoming hotel numbered 3 becomes
                // 23. With nothing loaded the offset is 0.
                var maxLineNumber = hotelsValues.Any()
                    ? hotelsValues.Max(h => h.LineNumber)
                    : 0;

                foreach (var h in newHotels)
                {
                    // Identifiers already loaded are skipped, and the earlier entry is kept.
                    if (!loadedHotels.ContainsKey(h.HotelIdentifier))
                    {
                        h.LineNumber += maxLineNumber;
                        h.IsNew = true;
                        loadedHotels.Add(h.HotelIdentifier, h);
                    }
                }
            }
        }

        /// <summary>
        /// The lifetime event object is shared through StatisticTrackingService. Once it is marked
        /// as tracked, later searches return early, so it is sent only once.
        /// </summary>
        private void SendTotalSearchTime(ISearchParameters searchParameters)
        {
            loggingService.LogInfo();
            var eventTracking = StatisticTrackingService.AppSearchLifetimeEventTrackingDependency;

            if (eventTracking.IsTracked)
            {
                return;
            }

            eventTracking.SearchParameters = searchParameters;

            this.statisticTrackingService.TrackEvent(eventTracking);
            eventTracking.MarkAsTracked();
        }

        private RateInfo GetRate(IHotelIdentifier hotelIdentifier, string ratePlan)
        {
            loggingService.LogInfo();
            // The indexer is used directly, so the identifier must be a key of loadedHotels.
            HotelInfo hotel = this.loadedHotels?[hotelIdentifier];

            RateList rateList;
            // Looks in the list for the hotel's own currency and returns the first rate with a
            // matching plan type, or null.
            if (hotel?.RatesByCurrency == null
                     || !hotel.RatesByCurrency.TryGetValue(hotel.Currency, out rateList))
            {
                return null;
            }

            return rateList.FirstOrDefault(x => x.RatePlanType == ratePlan);
        }

        private void TryToReloadRatesInBackgroundForAll(ISearchParameters searchParameters, Guid id)
        {
            loggingService.LogInfo();
            // Takes a snapshot of the loaded hotels so the background task works on a fixed list.
            var hotels = this.loadedHotels.Select(x => x.Value).ToList();
            this.TryToReloadRatesInBackground(searchParameters, hotels, id);
        }

        /// <summary>
        /// Starts a task that is not awaited. It reloads full rates for hotels flagged as having
        /// more rates to load. The merge happens only if the search id is unchanged and every
        /// reloaded hotel is still loaded; then the flags are cleared and NewRatesLoaded is raised.
        /// </summary>
        private void TryToReloadRatesInBackground(ISearchParameters searchParameters,
                                                  List<HotelInfo> hotels, Guid id)
        {
            loggingService.LogInfo();
            Task.Factory.StartNew(() =>
                {
                    // Hotels with no list in the parameters' currency are skipped.
                    var haveRatesForLoadingHotels = hotels?.Where(hotel =>
                         (hotel.RatesByCurrency.TryGetValue(searchParameters.Currency, out RateList rateList)
                                                            && rateList.HasRatesForLoading)).ToList();

                    var haveRatesForLoadingIdentifierHotels = haveRatesForLoadingHotels?.Select(hotel =>
                                                                                        hotel.HotelIdentifier).ToList();

                    if (haveRatesForLoadingIdentifierHotels == null || !haveRatesForLoadingIdentifierHotels.Any())
                    {
                        return;
                    }

                    // Blocks this background task on the full rate call, using the shared token.
                    var ratesDictionary = this.hotelRatesProvider.GetHotelRates(haveRatesForLoadingIdentifierHotels,
                                                        searchParameters, this.token).Result;

                    lock (this.syncObject)
                    {
                        // A newer search has started, so these rates are discarded without raising
                        // the event.
                        if (id != this.SearchId)
                        {
                            return;
                        }

                        // If any reloaded hotel has left loadedHotels, the whole batch is dropped.
                        if (!haveRatesForLoadingIdentifierHotels.All(
                            x => this.loadedHotels.Any(lh => lh.Key.Equals(x))))
                        {
                            return;
                        }

                        this.hotelMergeStrategy.MergeRates(this.loadedHotels, ratesDictionary, searchParameters, false);

                        // Passing false only trims rates, so hotels stay even when all their rates
                        // exceed the limit.
                        this.FilterOutRatesAndHotels(searchParameters, this.loadedHotels, false);

                        foreach (var hotel in haveRatesForLoadingHotels)
                        {
                            if (hotel.RatesByCurrency.TryGetValue(searchParameters.Currency, out RateList rateList))
                            {
                                // Clearing the flag keeps these hotels out of later background
                                // reloads.
                                rateList.HasRatesForLoading = false;
                            }
                        }
                    }

                    // Raised outside the lock with the identifiers that were reloaded.
                    this.NewRatesLoaded?.Invoke(this, new RatesReloadedArgs(haveRatesForLoadingIdentifierHotels));
                });
        }

        /// <summary>
        /// Removes rates whose total exceeds MaximumRateValue and marks hotels left without rates
        /// as overrated. A limit of 0 turns filtering off.
        /// </summary>
        private void FilterOutRatesAndHotels(ISearchParameters searchParams, Dictionary<IHotelIdentifier, HotelInfo> hotels, bool removeHotels)
        {
            loggingService.LogInfo();
            var maxRatePrice = searchParams.MaximumRateValue;
            var currency = searchParams.Currency;

            if (maxRatePrice == 0)
            {
                return;
            }

            var hotelIdentifierToRemoveList = new List<IHotelIdentifier>();

            foreach (var hotel in hotels)
            {
                RateList RateList;
                if (hotel.Value.RatesByCurrency.TryGetValue(currency, out RateList))
                {
                    // When hotels can be removed, hotels with no rates or with rates still loading
                    // are left untouched.
                    if (removeHotels && (RateList.Count == 0 || RateList.HasRatesForLoading))
                    {
                        continue;
                    }

                    var initialRateCount = RateList.Count;

                    RateList.RemoveAll(r =>
                    {
                        // Example: with a limit of 200, a Total of 250 is removed. Without a
                        // Total, a daily rate of 180 plus tax of 30 gives 210 and is removed. A
                        // parsed total of 0 is kept.
                        var totalRatePrice = !String.IsNullOrEmpty(r.Total)
                                                ? PriceParser.ParsePrice(r.Total).Value
                                                : (PriceParser.ParsePrice(r.DailyRate ?? String.Empty).Value +
                                                    PriceParser.ParsePrice(r.Tax ?? String.Empty).Value);

                        return totalRatePrice != 0 && totalRatePrice > maxRatePrice;
                    });

                    if (RateList.Count == 0)
                    {
                        // A hotel counts as overrated only when it had rates and all were removed.
                        // A list that was already empty gives false.
                        hotel.Value.IsOverrated = initialRateCount > 0;

                        if (removeHotels)
                        {
                            hotelIdentifierToRemoveList.Add(hotel.Key);
                        }
                    }
                }
            }

            // Removal waits until after the loop because the dictionary cannot change while it is
            // being enumerated.
            foreach (var hotelIdentifierToRemove in hotelIdentifierToRemoveList)
            {
                hotels.Remove(hotelIdentifierToRemove);
            }
        }

        #endregion

        #region Disposable members

        /// <summary>
        /// Disposes only the token source. Providers and event subscriptions are not released here.
        /// </summary>
        public void Dispose()
        {
            loggingService.LogInfo();
            this.cancellationTokenSource?.Dispose();
        }

        #endregion

    }
}
