/*
 * Turns hotel search results into display models and UI events. Nearly every Load method and
 * UpdateHotelSearch pass a search-service task to LoadHotelsWithTask. That method awaits the task,
 * clears the lists, maps the hotels, and turns each exception type into published events plus a
 * SearchExceptionType. Three lists hold the shared state: unmappedHotels keeps the raw HotelInfo,
 * currentHotels keeps a display model for every loaded hotel, and FilteredSortedHotels is the
 * filtered and sorted view that paging and line-number lookups read. Handlers on the search
 * service, registered in the constructor, update progress, refresh rates in place, and empty the
 * lists when new search parameters are parsed. GetHotelsWithFilteringAndSorting must run after a
 * load to rebuild FilteredSortedHotels, because paging, selection by line number and reloading the
 * selected hotel all read that view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Enums;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Core.Events;
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Controls.Models;
using Fenvato.Controls.Models.Entities;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Core.Domain;
using Fenvato.Core.Exceptions;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Services.SearchParser.Exceptions;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.DataServices.NewSearchBookService.Exceptions;
using Fenvato.DataServices.NewSearchBookService.Search;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.Controls.Services.Data.HotelData
{
    /// <summary>
    /// Holds all search state for one session: the loaded hotels, the selection, the last result,
    /// the queued informational messages and the currency-warning flag.
    /// </summary>
    public class HotelDataService : IHotelDataService
    {
        /// <summary>
        /// Published as a terminal error when any hotel in a successful result reports
        /// HasRatesLoadingError. It is published only once per load, however many hotels failed.
        /// </summary>
        public const string RatesLoadingFailedMessage = "RATES LOADING FAILED. PLEASE TRY AGAIN AND IF THE ISSUE CONTINUES CONTACT YOUR HELP DESK REPRESENTATIVE.";

        #region Private fields

        /// <summary>
        /// The factor between miles and kilometres used by UpdateUnitsForHotels. A distance of 10
        /// km becomes 10 / 1.6 = 6.25 mi, and 5 mi becomes 5 * 1.6 = 8 km.
        /// </summary>
        private const decimal ScaleFactorMiKm = 1.6M;

        private readonly ISearchService searchService;
        private readonly IHotelDisplayInfoFactory hotelDisplayInfoFactory;
        private readonly IHotelFilteringStrategy hotelFilteringStrategy;
        private readonly IHotelSortingStrategy hotelSortingStrategy;
        private readonly IEventAggregator eventAggregator;
        private readonly ISearchCommandFactory searchCommandFactory;
        private readonly ISettingsManager settingsManager;
        private readonly ILoggingService loggingService;
        private readonly ILaunchParametersService launchParametersService;
        /// <summary>
        /// A sentinel that GetAllCurrencies always puts first. ChangeCurrency compares the incoming
        /// currency with this instance using ==, and when they match it sends the Name "Default"
        /// instead of the empty Code.
        /// </summary>
        private readonly CurrencyInfo defaultCurrency = new CurrencyInfo(string.Empty, 0, "Default", false, "Default");
        /// <summary>
        /// Upper-case fragments. IsErrorFromSmartpoint treats a not-found message as matching when
        /// its upper-cased text contains any one of them.
        /// </summary>
        private readonly string[] specialWordsToDefineErrorMessage = { "INVALID", "ARRIVAL DATE BEYOND", "NO HOTEL PROPERTIES FOUND", "NO PROPERTIES FOUND" };
        /// <summary>
        /// Raw hotels in the order they were loaded, appended alongside currentHotels. Selection,
        /// header text and rate refresh look hotels up here by identifier.
        /// </summary>
        private readonly List<HotelInfo> unmappedHotels;
        /// <summary>
        /// Display models for every loaded hotel, whether or not a filter hides them. Filtering,
        /// sorting, chain listing, unit conversion and CanReorderHotels all start from this list.
        /// </summary>
        private readonly List<HotelInfoDisplayModel> currentHotels;
        /// <summary>
        /// Holds informational messages queued while search parameters are parsed. They are
        /// published only when LoadHotelsWithTask reaches its finally block.
        /// </summary>
        private readonly Queue<TerminalMessageEvent> terminalRacsInfoMessages;

        /// <summary>
        /// Holds the last successful result, or a synthetic one after a not-found error on a
        /// rate-code search. The rate-code properties read it, and it is shown again after a
        /// sign-off.
        /// </summary>
        private HotelSearchResult previousSearchResult;
        /// <summary>
        /// Loaded from settings the first time it is needed and then kept for the life of this
        /// instance.
        /// </summary>
        private List<string> tripleAClubPseudoCityCodes;
        /// <summary>
        /// Keeps the converted-currency warning to at most one publication. It is reset by a new
        /// search and by ChangeCurrency.
        /// </summary>
        private bool currencyConvertionNotificationShown;

        #endregion
        #region Contructor

        public HotelDataService(
            ISearchService searchService,
            IHotelDisplayInfoFactory hotelDisplayInfoFactory,
            IHotelFilteringStrategy hotelFilteringStrategy,
            IHotelSortingStrategy hotelSortingStrategy,
            IEventAggregator eventAggregator,
            ISearchCommandFactory searchCommandFactory,
            ILaunchParametersService launchParametersService,
            ISettingsManager settingsManager,
            ILoggingService loggingService)
        {
            this.searchService = searchService;
            this.hotelDisplayInfoFactory = hotelDisplayInfoFactory;
            this.hotelFilteringStrategy = hotelFilteringStrategy;
            this.hotelSortingStrategy = hotelSortingStrategy;
            this.eventAggregator = eventAggregator;
            this.searchCommandFactory = searchCommandFactory;
            this.launchParametersService = launchParametersService;
            this.settingsManager = settingsManager;
            this.loggingService = loggingService;

            // The three readonly lists are only cleared or appended to. FilteredSortedHotels, in
            // contrast, is replaced in GetHotelsWithFilteringAndSorting.
            unmappedHotels = new List<HotelInfo>();
            currentHotels = new List<HotelInfoDisplayModel>();
            terminalRacsInfoMessages = new Queue<TerminalMessageEvent>();
            FilteredSortedHotels = new List<HotelInfoDisplayModel>();

            // These handlers run on whatever thread the service raises them from. Each one
            // republishes through the event aggregator instead of touching the UI directly.
            this.searchService.ProgressChanged += SearchProgressChanged;
            this.searchService.NewRatesLoaded += OnRatesReloaded;
            this.searchService.SearchStarted += OnSearchStarted;
            this.searchService.SearchParametersParsed += OnSearchParametersParsed;
        }

        #endregion
        #region Interface

        public List<HotelInfoDisplayModel> FilteredSortedHotels { get; set; }
        public int HotelsLoadedPercentage { get; set; }
        public bool HotelsFound { get; set; }
        public int LoadedHotelsCount => currentHotels.Count;
        public int DisplayedHotelsCount => FilteredSortedHotels.Count;
        public bool IsLoading => searchService.IsLoading;
        public bool CanLoadMore { get; set; }
        /// <summary>
        /// Is true after LoadHotelsWithTask records an error type. Every call to LoadHotelsWithTask
        /// resets it to null when it starts.
        /// </summary>
        public bool SearchFinishedWithError => SearchExceptionType.HasValue;
        public SearchExceptionType? SearchExceptionType { get; private set; }
        /// <summary>
        /// Scans every loaded hotel, including those that the current filter hides.
        /// </summary>
        public bool HasNewHotels => currentHotels.Any(i => i.IsNew);
        public bool HasNewHotelsInFiltered => FilteredSortedHotels.Any(i => i.IsNew);
        public HotelInfoDisplayModel SelectedHotel { get; private set; }
        public IAddressParameters CurrentAddressParameters => CurrentSearchParameters?.HotelAddressParameters;
        public string CurrentCurrency => CurrentSearchParameters?.Currency;
        /// <summary>
        /// Reordering is allowed only when every hotel is unavailable, is not waiting for rates, or
        /// already has them. One available hotel with HasLoadingRates true and HasLoadedRates false
        /// blocks reordering. An empty list allows it.
        /// </summary>
        public bool CanReorderHotels => currentHotels.All(hotel => !hotel.IsAvailable || (!hotel.HasLoadingRates || hotel.HasLoadedRates));
        public IHotelIdentifier SelectedHotelIdentifier { get; set; }
        public DateTime? CheckoutDate => CurrentSearchParameters?.CheckoutDate;
        public DateTime? CheckinDate => CurrentSearchParameters?.CheckinDate;
        /// <summary>
        /// Is true when the current parameters hold a negotiated code, or failing that a consortium
        /// code. Exclusive codes are not checked here.
        /// </summary>
        public bool RateCodesAppliedForCurrentSearch
        {
            get
            {
                var negotiatedCode = searchService?.CurrentSearchParameters?.NegotiatedCodes?.FirstOrDefault();
                if (negotiatedCode == null)
                {
                    var consortiumCode = searchService?.CurrentSearchParameters?.ConsortiumCodes?.FirstOrDefault();
                    return consortiumCode != null;
                }

                return true;
            }
        }
        /// <summary>
        /// Both rate-code lists come from previousSearchResult, and each is an empty list until a
        /// result exists.
        /// </summary>
        public List<string> RateCodesWithHotelsUsedForCurrentSearch => previousSearchResult?.RateAccessCodesWithHotels ?? new List<string>();
        public List<string> RateCodesWithoutHotelsUsedForCurrentSearch => previousSearchResult?.RateAccessCodesWithoutHotels ?? new List<string>();
        /// <summary>
        /// Returns an empty list when there is no service or no current parameters.
        /// </summary>
        public List<List<IRateAccessCode>> RateCodeChunksAppliedForCurrentSearch => searchService?.CurrentSearchParameters?.OriginalRateCodeChunks ?? new List<List<IRateAccessCode>>();
        public bool UseKilometers { get; set; }
        public int MaxRateAccessCodesCount => searchService?.MaxRateAccessCodesCount ?? 0;
        public SearchTypes? CurrentSearchType => CurrentSearchParameters?.SearchType;

        private ISearchParameters CurrentSearchParameters => searchService?.CurrentSearchParameters;
        /// <summary>
        /// Returns NTM when the provider is "1G" or "1P" or the PCC is blank. Otherwise it returns
        /// AAA only when the upper-cased PCC is in the settings list. For example, PCC "ab12" with
        /// provider "XX" is checked as "AB12".
        /// </summary>
        private RatingType DefaultRatingType
        {
            get
            {
                var pcc = searchService?.CurrentSearchParameters?.PccCode?.ToUpper();
                var provider = searchService?.CurrentSearchParameters?.GdsProvider?.ToUpper();
                if (provider == "1G" || provider == "1P" || string.IsNullOrWhiteSpace(pcc))
                {
                    return RatingType.NTM;
                }

                return SettingsAaaClubPseudoCityCodesContains(pcc) ? RatingType.AAA : RatingType.NTM;
            }
        }

        /// <summary>
        /// Builds the header from a location part and a date range. When showOnlyDates is true, the
        /// hotel block is skipped and addressParameters is null, so every location value becomes an
        /// empty string. Otherwise the first loaded hotel decides the result. Address-style
        /// searches give a reference text, and other searches take the city, state and country from
        /// the hotel's contact. Current address parameters then fill any value still missing.
        /// </summary>
        public string GetSearchHeaderText(bool showOnlyDates, bool useLocationFormat = false)
        {
            loggingService.LogInfo($"showOnlyDates: {showOnlyDates}; useLocationFormat: {useLocationFormat}");

            var addressParameters = showOnlyDates ? null : CurrentAddressParameters;
            var cityCode = default(string);
            var stateCode = default(string);
            var countryCode = default(string);
            var cityName = default(string);
            string reference = null;
            var checkinDate = CheckinDate;
            var checkoutDate = CheckoutDate;
            // The first raw hotel in load order supplies both the fallback dates and the contact
            // location.
            var firstHotel = unmappedHotels.FirstOrDefault();
            if (firstHotel != null && !showOnlyDates)
            {
                var resultContact = firstHotel.Contact;
                var currentSearchParameters = searchService.CurrentSearchParameters;
                var isAddressIngridient = !string.IsNullOrWhiteSpace(currentSearchParameters?.HotelAddressParameters?.AddressLine);
                var isSearchIngridient = currentSearchParameters?.HotelAddressParameters?.HasReferencePoint is true;
                var isPoiIngridient = !string.IsNullOrWhiteSpace(currentSearchParameters?.HotelAddressParameters?.SearchLocationCode)
                    && currentSearchParameters?.HasOriginal3LettersCityCode == true;
                var isCoordIngridient = currentSearchParameters?.GeoCoordinatesForSearch != null;
                // If any one of the four address-style flags is set, the search counts as an
                // address search, and then the hotel's contact location is ignored.
                var isSearchAddress = new[] { isAddressIngridient, isSearchIngridient, isPoiIngridient, isCoordIngridient }.Any(flag => flag);

                // Dates from the search parameters take priority. The first hotel's search context
                // only fills a date that is missing.
                if (!checkinDate.HasValue)
                {
                    checkinDate = firstHotel.SearchContext.CheckinDate;
                }
                if (!checkoutDate.HasValue)
                {
                    checkoutDate = firstHotel.SearchContext.CheckoutDate;
                }

                // Later assignments overwrite earlier ones. The reference point is set first, the
                // address line replaces it for address or coordinate searches, and the location
                // code is used only when there is no reference point. A coordinate search without
                // an address line therefore ends with a null reference.
                if (isSearchAddress)
                {
                    if (isSearchIngridient)
                    {
                        reference = currentSearchParameters?.HotelAddressParameters?.ReferencePoint;
                    }

                    if (isAddressIngridient || isCoordIngridient)
                    {
                        reference = currentSearchParameters?.HotelAddressParameters?.AddressLine;
                        // For example, a 45-character address keeps its first 30 characters plus
                        // "...", which gives 33 characters.
                        if (reference != null && reference.Length > 30)
                        {
                            reference = reference.Substring(0, 30) + "...";
                        }
                    }

                    if (isPoiIngridient && !isSearchIngridient)
                    {
                        reference = currentSearchParameters?.HotelAddressParameters?.SearchLocationCode;
                    }
                }
                else if (resultContact != null)
                {
                    cityCode = resultContact.CityCode;
                    stateCode = resultContact.StateCode;
                    countryCode = resultContact.CountryCode;
                    cityName = resultContact.CityName;
                }
            }

            // Values taken from the hotel contact win, and the address parameters only fill the
            // gaps. After an address search, the contact values stay null, so the parameters
            // supply all four.
            cityCode = cityCode ?? addressParameters?.CityCode;
            stateCode = stateCode ?? addressParameters?.State;
            countryCode = countryCode ?? addressParameters?.CountryCode;
            cityName = cityName ?? addressParameters?.City;

            // Missing values become empty strings. Missing dates fall back to DateTime.Now.
            return HeaderInfoHelper.CompileHeaderInfo(
                cityCode ?? string.Empty,
                stateCode ?? string.Empty,
                countryCode ?? string.Empty,
                cityName ?? string.Empty,
                reference ?? string.Empty,
                checkinDate ?? DateTime.Now,
                checkoutDate ?? DateTime.Now,
                useLocationFormat);
        }

        /// <summary>
        /// The default sentinel always comes first, followed by every service currency not marked
        /// IsCodeHidden. With no service, the list holds only the default.
        /// </summary>
        public IEnumerable<CurrencyInfo> GetAllCurrencies()
        {
            loggingService.LogInfo();

            var currenciesToReturn = new List<CurrencyInfo>();
            var currencies = searchService?.Currencies
                .Where(c => !c.IsCodeHidden);

            currenciesToReturn.Add(defaultCurrency);
            if (currencies != null)
            {
                currenciesToReturn.AddRange(currencies);
            }

            return currenciesToReturn;
        }

        /// <summary>
        /// Runs the service's default search. Unlike the terminal-entry overload, it publishes no
        /// reset event first.
        /// </summary>
        public async Task<GetHotelsResult> LoadHotels()
        {
            loggingService.LogInfo();

            return await LoadHotelsWithTask(searchService.GetHotelsWithRatesDefault());
        }

        /// <summary>
        /// An empty command returns (false, false) without publishing anything or touching the
        /// lists. Otherwise the reset event goes out before the search is awaited.
        /// </summary>
        public async Task<GetHotelsResult> LoadHotels(string commandText, SearchTypes searchType)
        {
            loggingService.LogInfo($"Command: {commandText}; SearchType: {searchType}");

            if (string.IsNullOrEmpty(commandText))
            {
                return new GetHotelsResult(false, false);
            }

            eventAggregator.PublishOnUIThread(new HotelsSearchResetEvent(searchType));

            return await LoadHotelsWithTask(searchService.GetHotelsWithRatesByTerminalEntry(commandText, searchType), commandText);
        }

        /// <summary>
        /// Clears the loading flag on hotels that already have rates before asking for more. It
        /// then publishes the request event and hands the service task to LoadHotelsWithTask.
        /// </summary>
        public async Task<GetHotelsResult> LoadMoreHotels()
        {
            loggingService.LogInfo();

            currentHotels
                .Where(hotel => hotel.HasLoadedRates && hotel.HasLoadingRates)
                .ToList()
                .ForEach(hotel => hotel.HasLoadingRates = false);

            eventAggregator.PublishOnUIThread(new HotelsLoadMoreRequestedEvent());
            
            return await LoadHotelsWithTask(searchService.GetMoreHotels());
        }

        /// <summary>
        /// Builds the identifier from the chain code and hotel id. The reset event carries the
        /// hotel itself instead of a search type.
        /// </summary>
        public async Task<GetHotelsResult> LoadNearbyHotels(HotelInfoDisplayModel hotel)
        {
            loggingService.LogInfo($"Hotel: {hotel.HotelIdentifier}");

            var hotelIdentifier = new HotelIdentifier(hotel.Chain.Code, hotel.HotelId);
            eventAggregator.PublishOnUIThread(new HotelsSearchResetEvent(null, hotel));

            return await LoadHotelsWithTask(searchService.GetNearbyHotels(hotelIdentifier));
        }

        /// <summary>
        /// Looks the hotel up by line number in FilteredSortedHotels, so it only finds hotels in
        /// the current view. A miss returns (false, false) and starts no search.
        /// </summary>
        public async Task<GetHotelsResult> LoadSelectedHotelWithNewAvailability(int lineNumber, ISearchParameters messageNewSearchParameters)
        {
            loggingService.LogInfo($"lineNumber: {lineNumber}");

            var hotel = FilteredSortedHotels.FirstOrDefault(h => h.LineNumber == lineNumber);
            if (hotel == null)
            {
                return new GetHotelsResult(false, false);
            }

            loggingService.LogInfo($"Hotel: {hotel.HotelIdentifier}");

            return await LoadHotelsWithTask(searchService.GetHotelWithNewAvailabilityData(hotel.HotelIdentifier, messageNewSearchParameters));
        }

        /// <summary>
        /// Reads CurrentSearchParameters.SearchType outside any try block. Without current
        /// parameters, the returned task faults before a search starts.
        /// LoadHotelForTravelScreenPreferences behaves the same way.
        /// </summary>
        public async Task<GetHotelsResult> LoadHotelForNewRateCodes(List<IRateAccessCode> rateCodes)
        {
            loggingService.LogInfo($"rateCodes: {rateCodes?.Select(x => x.Code).Join(", ")}");

            eventAggregator.PublishOnUIThread(new HotelsSearchResetEvent(searchService.CurrentSearchParameters.SearchType));

            return await LoadHotelsWithTask(searchService.GetHotelsWithRatesByUpdatingRateCodes(rateCodes));
        }

        public async Task<GetHotelsResult> LoadHotelForTravelScreenPreferences(bool travelScreenPreferencesEnabled)
        {
            loggingService.LogInfo($"travelScreenPreferencesEnabled: {travelScreenPreferencesEnabled}");

            eventAggregator.PublishOnUIThread(new HotelsSearchResetEvent(searchService.CurrentSearchParameters.SearchType));

            return await LoadHotelsWithTask(searchService.GetHotelForTravelScreenPreferences(travelScreenPreferencesEnabled));
        }

        /// <summary>
        /// An empty command returns (false, false). Unlike LoadHotels, this method publishes no
        /// reset event before searching.
        /// </summary>
        public async Task<GetHotelsResult> UpdateHotelSearch(string commandText)
        {
            loggingService.LogInfo($"commandText: {commandText}");

            if (string.IsNullOrEmpty(commandText))
            {
                return new GetHotelsResult(false, false);
            }

            return await LoadHotelsWithTask(searchService.GetHotelsWithRatesByUpdatingTerminalEntry(commandText), commandText);
        }

        /// <summary>
        /// Fetches the reviews first. If the previewed hotel's rating has NeedCheckTripAdvisor set,
        /// its display model is rebuilt from the service's loaded hotel, keeps the old line number,
        /// and replaces the old model in FilteredSortedHotels only. A DisplayedHotelReloadEvent is
        /// then published.
        /// </summary>
        public List<ITripAdvisorReview> GetTripAdvisorReviews(IHotelIdentifier hotelIdentifier, string tripAdvisorPropertyId)
        {
            loggingService.LogInfo($"Hotel: {hotelIdentifier}; tripAdvisorPropertyId: {tripAdvisorPropertyId}");
            var indexOfPreviewHotel = FilteredSortedHotels.FindIndex(i => i.HotelIdentifier.Equals(hotelIdentifier));
            var previewHotel = indexOfPreviewHotel != -1 ? FilteredSortedHotels[indexOfPreviewHotel] : null;
            var reviews = searchService.GetTripAdvisorReviews(hotelIdentifier, tripAdvisorPropertyId);

            if (previewHotel?.Rating?.NeedCheckTripAdvisor == true)
            {
                var previewHotelDisplayModel = FilteredSortedHotels.ElementAt(indexOfPreviewHotel);
                var reloadedHotelDisplayModel = hotelDisplayInfoFactory.GetHotelInfoModel(searchService.LoadedHotels[hotelIdentifier], DefaultRatingType);
                reloadedHotelDisplayModel.LineNumber = previewHotelDisplayModel.LineNumber;
                FilteredSortedHotels[indexOfPreviewHotel] = reloadedHotelDisplayModel;
                eventAggregator.PublishOnUIThread(new DisplayedHotelReloadEvent(hotelIdentifier));
            }

            return reviews;
        }

        /// <summary>
        /// Clears HasLoadingRates on every loaded hotel, even those the filter hides.
        /// </summary>
        public void HotelsShowRates()
        {
            loggingService.LogInfo();

            if (currentHotels == null)
            {
                return;
            }

            foreach (var hotel in currentHotels)
            {
                hotel.HasLoadingRates = false;
            }
        }

        /// <summary>
        /// Builds a terminal command from the current parameters and the advertisement data. It
        /// runs that command as a Location terminal search and publishes no reset event.
        /// </summary>
        public async Task<GetHotelsResult> LoadHotelByAdsIdentifier(HotelIdentifier hotelIdentifier, string location)
        {
            loggingService.LogInfo($"Hotel: {hotelIdentifier}; location: {location}");

            var commandText = searchCommandFactory.GetSearchRequestByAdvertisementData(searchService.CurrentSearchParameters, hotelIdentifier.PropertyIdentifier, hotelIdentifier.HotelChain, location);
            return await LoadHotelsWithTask(searchService.GetHotelsWithRatesByTerminalEntry(commandText, SearchTypes.Location));
        }

        public async Task<GetHotelsResult> LoadHotelsByLocation(DescriptiveLocation messageLocation, SearchTypes searchType, bool isSimilarNamesSearch = false)
        {
            loggingService.LogInfo($"searchType: {searchType}; isSimilarNamesSearch: {isSimilarNamesSearch}; messageLocation *attached", messageLocation);

            return await LoadHotelsWithTask(searchService.GetHotelsWithRatesByLocation(messageLocation, searchType, isSimilarNamesSearch));
        }

        /// <summary>
        /// The lists are cleared before the rates are awaited, so nothing is shown until the update
        /// finishes. On failure the method logs, tracks and reports the error, then returns false
        /// with the lists left empty. This path bypasses LoadHotelsWithTask, so SearchExceptionType
        /// and the queued messages are left unchanged.
        /// </summary>
        public async Task<bool> ChangeCurrency(CurrencyInfo newCurrency)
         {
            loggingService.LogInfo($"CurrencyInfo: {newCurrency?.Code}");

            if (newCurrency == null)
            {
                return false;
            }

            try
            {
                currencyConvertionNotificationShown = false;
                ClearHotels();
                // The sentinel currency sends its Name, and every other currency sends its Code.
                var currencyToUpdate = (newCurrency == defaultCurrency) ? newCurrency.Name : newCurrency.Code;
                var hotels = (await searchService.UpdateRatesAllHotels(currencyToUpdate)).ToList();
                ProcessLoadedHotels(hotels);
                return true;
            }
            catch (Exception ex)
            {
                loggingService.LogError(ex);
                Tracker.TrackError(ex, nameof(HotelDataService));
                eventAggregator.PublishOnUIThread(new HostErrorEvent(ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Checks provider access first. On failure it shows a session message and unselects.
        /// Otherwise it selects by line number within the filtered view, publishes an unselected
        /// event when nothing matches, and clears a stale loading flag when rates are already
        /// loaded.
        /// </summary>
        public async Task SelectHotel(int lineNumber)
        {
            loggingService.LogInfo($"lineNumber: {lineNumber}");

            if (!searchService.CheckProviderAccessibility())
                   {
                       eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent("YOU HAVE SIGNED OUT OR YOUR SESSION HAS EXPIRED. PLEASE RETURN TO SMARTPOINT TO SINE IN"));
                       UnselectHotel();
                       return;
                   }
            SelectedHotel = FilteredSortedHotels.FirstOrDefault(h => h.LineNumber == lineNumber);
            SelectedHotelIdentifier = SelectedHotel?.HotelIdentifier;

            if (SelectedHotel == null)
            {
                await eventAggregator.PublishOnUIThreadAsync(new HotelUnselectedEvent());
                return;
            }

            if (SelectedHotel?.HasLoadingRates == true && SelectedHotel.HasLoadedRates)
            {
                SelectedHotel.HasLoadingRates = false;
            }

            await eventAggregator.PublishOnUIThreadAsync(new HotelSelectedEvent(SelectedHotelIdentifier, SelectedHotel.IsAvailable));
        }

        /// <summary>
        /// Searches currentHotels, so it also returns true for a line that the filter hides.
        /// </summary>
        public bool IsHotelLoaded(int lineNumber)
        {
            return currentHotels?.Any(h => h.LineNumber == lineNumber) == true;
        }

        /// <summary>
        /// Clears both selection properties before publishing, so handlers already see no
        /// selection.
        /// </summary>
        public void UnselectHotel()
        {
            loggingService.LogInfo();

            SelectedHotel = null;
            SelectedHotelIdentifier = null;
            eventAggregator.PublishOnUIThread(new HotelUnselectedEvent());
        }

        /// <summary>
        /// Runs a fixed pipeline: convert units, filter, pick the sort type from all loaded hotels,
        /// treat None as Ascending, stamp the postal code, sort, stamp the search text, store the
        /// result as FilteredSortedHotels, optionally jump to a page, and return that page.
        /// </summary>
        public IEnumerable<HotelInfoDisplayModel> GetHotelsWithFilteringAndSorting(
            IHotelFilteringParameters hotelFilteringParameters, IHotelSortingParameters hotelSortingParameters,
            IPaginationParameters paginationParameters, bool scrollPageToNew)
        {
            loggingService.LogInfo();

            UpdateUnitsForHotels();
            var filteredHotels = hotelFilteringStrategy.FilterHotels(currentHotels, hotelFilteringParameters).ToList();
            var sortType = hotelSortingStrategy.SelectSortType(currentHotels, hotelSortingParameters.SelectedSortType);
            var sortOrder = hotelSortingParameters.SelectedSortOrder == SortOrder.None ? SortOrder.Ascending : hotelSortingParameters.SelectedSortOrder;

            // The requested postal code is stamped only on hotels that passed the filter.
            if (!string.IsNullOrEmpty(CurrentAddressParameters?.PostalCode))
            {
                filteredHotels.ForEach(h => h.RequestedPostalCode = CurrentAddressParameters.PostalCode);
            }

            var hotels = hotelSortingStrategy.SortHotels(filteredHotels, sortType, sortOrder).ToList();
            foreach (var h in hotels)
            {
                // Hotels get the search text only when the filter is a text search. Otherwise they
                // get an empty string, which clears any earlier text.
                h.SearchedText = hotelFilteringParameters.IsSearchTextFilter ? hotelFilteringParameters.SearchText : string.Empty;
            }

            FilteredSortedHotels = hotels;

            // Jumps to the page holding the first new hotel in sorted order. Index 31 gives 31 /
            // 15 + 1 = page 3.
            if (scrollPageToNew)
            {
                var lastNewHotel = hotels.FirstOrDefault(m => m.IsNew);
                if (lastNewHotel != null)
                {
                    var lastNewHotelIndex = FilteredSortedHotels.IndexOf(lastNewHotel);
                    paginationParameters.CurrentPage = lastNewHotelIndex / 15 + 1;
                }
            }

            return GetPaginatedHotels(paginationParameters);
        }

        /// <summary>
        /// Pages hold 15 hotels. Page 1 skips 0, and page 3 skips 30 and takes items 30 to 44. The
        /// result is evaluated lazily against FilteredSortedHotels, so clearing that list before
        /// enumerating it gives nothing.
        /// </summary>
        public IEnumerable<HotelInfoDisplayModel> GetPaginatedHotels(IPaginationParameters paginationParameters)
        {
            loggingService.LogInfo();

            var hotelsToSkip = (paginationParameters.CurrentPage - 1) * 15;
            var hotelsToTake = 15;
            return FilteredSortedHotels.Skip(hotelsToSkip).Take(hotelsToTake);
        }

        /// <summary>
        /// Returns one Chain for each distinct chain code, taken from the first loaded hotel with
        /// that code.
        /// </summary>
        public IEnumerable<Chain> GetChains()
        {
            loggingService.LogInfo();

            return currentHotels
                .GroupBy(hotel => hotel.Chain.Code)
                .Select(group => group.First())
                .Select(hotel => hotel.Chain)
                .ToList();
        }

        /// <summary>
        /// Clears the lists before cancelling the service's operations. The selection and
        /// previousSearchResult are left as they are.
        /// </summary>
        public void EndCurrentSession()
        {
            loggingService.LogInfo();

            ClearHotels();
            searchService.CancelOperations();
        }

        /// <summary>
        /// Returns null when nothing is selected or the selected identifier is not among the loaded
        /// raw hotels.
        /// </summary>
        public HotelInfo GetSelectedUnmappedHotel()
        {
            loggingService.LogInfo();

            return unmappedHotels.FirstOrDefault(h => h.HotelIdentifier.Equals(SelectedHotelIdentifier));
        }

        /// <summary>
        /// Rebuilds the selected hotel's display model from its raw hotel and puts it in place of
        /// the filtered entry, keeping the line number. If the selection is not in the filtered
        /// view, the new model is built and then dropped.
        /// </summary>
        public void UpdateSelectedHotelWithCurrency(string currency)
        {
            loggingService.LogInfo($"Currency: currency");

            var updatedHotelInfo = unmappedHotels.FirstOrDefault(i => i.HotelIdentifier.Equals(SelectedHotelIdentifier));
            var updatedHotel = hotelDisplayInfoFactory.GetHotelInfoModel(updatedHotelInfo, DefaultRatingType);

            var hotelIndex = FilteredSortedHotels.FindIndex(i => i.HotelIdentifier.Equals(SelectedHotelIdentifier));
            if (hotelIndex == -1)
            {
                return;
            }

            var currentHotel = FilteredSortedHotels.ElementAt(hotelIndex);
            updatedHotel.LineNumber = currentHotel.LineNumber;
            FilteredSortedHotels[hotelIndex] = updatedHotel;
        }

        /// <summary>
        /// Resets only the progress values and leaves the loaded hotels untouched.
        /// </summary>
        public void ClearSearchProgress()
        {
            loggingService.LogInfo();

            HotelsLoadedPercentage = 0;
            HotelsFound = false;
        }

        /// <summary>
        /// Switches the daily price type on every rate of every loaded hotel that has rates. It
        /// then refreshes the matching display model in FilteredSortedHotels, so hotels outside the
        /// current view get no display update here.
        /// </summary>
        public void SwapDailyRatePricesType(DailyRatePriceType type)
        {
            var hotels = searchService.LoadedHotels;
            if (hotels == null)
            {
                return;
            }

            foreach (var hotelInfo in hotels.Values)
            {
                if (hotelInfo.RatesByCurrency?.Any() != true)
                {
                    continue;
                }

                foreach (var rateList in hotelInfo.RatesByCurrency.Values)
                {
                    rateList.ForEach(r => r.SwapDailyPriceType(type));
                }

                var hotelDisplayInfo = FilteredSortedHotels.FirstOrDefault(h => h.HotelIdentifier.Equals(hotelInfo.HotelIdentifier));
                if (hotelDisplayInfo != null)
                {
                    hotelDisplayInfoFactory.UpdateHotelRates(hotelDisplayInfo, hotelInfo);
                }
            }
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Converts a hotel only when its stored unit differs from the wanted unit, so repeated
        /// calls do not compound. Hotels without a distance are skipped.
        /// </summary>
        private void UpdateUnitsForHotels()
        {
            loggingService.LogInfo();

            var unitsToUse = UseKilometers ? DistanceUnits.Kilometers : DistanceUnits.Miles;
            currentHotels.ForEach(h =>
            {
                if (h.Location?.Distance == null)
                {
                    return;
                }

                if (unitsToUse == DistanceUnits.Miles && h.Location.DistanceUnit == DistanceUnits.Kilometers)
                {
                    h.Location.Distance = h.Location.Distance.Value / ScaleFactorMiKm;
                    h.Location.DistanceUnit = DistanceUnits.Miles;
                }
                else if (unitsToUse == DistanceUnits.Kilometers && h.Location.DistanceUnit == DistanceUnits.Miles)
                {
                    h.Location.Distance = h.Location.Distance.Value * ScaleFactorMiKm;
                    h.Location.DistanceUnit = DistanceUnits.Kilometers;
                }
            });
        }

        /// <summary>
        /// Funnels every load result. On success it returns whether hotels or similar places were
        /// found, with the second flag false. The second flag is true only after a cancellation.
        /// Each failure path publishes its own error, and the finally block always flushes the
        /// queued informational messages.
        /// </summary>
        private async Task<GetHotelsResult> LoadHotelsWithTask(Task<HotelSearchResult> getHotelsTask, string commandText = null)
        {
            loggingService.LogInfo();

            // Resets the error so one from an earlier search does not carry over into this one.
            SearchExceptionType = null;
            HotelSearchResult result = null;
            try
            {
                result = await getHotelsTask;
                // A new search lets the converted-currency warning appear again.
                if (result.IsNewSearch)
                {
                    currencyConvertionNotificationShown = false;
                }

                // Clears only after the task has succeeded, so a successful load replaces the
                // lists rather than adding to them.
                ClearHotels();
                if (!string.IsNullOrEmpty(result.SearchLimitations))
                {
                    eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent(result.SearchLimitations));
                }

                if (result.Hotels?.Any(h => h.HasRatesLoadingError) == true)
                {
                    eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent(RatesLoadingFailedMessage));
                }

                result.WarningMessages?.ForEach(message => eventAggregator.PublishOnUIThread(new TerminalMessageEvent(message)));
                // Stored before processing, so the rate-code properties reflect this result even
                // when it has no hotels.
                previousSearchResult = result;
                var usageNotification = new TravelscreenPreferencesUsageNotification(result.TravelScreenPreferenceType, searchService.CurrentSearchParameters?.SearchType);
                eventAggregator.PublishOnUIThread(usageNotification);
                return new GetHotelsResult(ProcessHotelsSearchResult(result), false);
            }
            catch (OperationCanceledException operationCanceledException)
            {
                loggingService.LogError(operationCanceledException);
                searchService.RestoreCancellationToken();
                return new GetHotelsResult(false, true);
            }
            catch (HotelsNotFoundException notFoundException)
            {
                loggingService.LogError(notFoundException);

                // A null message list becomes an empty one, so the checks below still run.
                var notFoundExceptionMessages = notFoundException.ResponseErrorMessages?.ToList() ?? new List<string>();
                // Any matching message sets UnknownException and tracks the joined messages. For
                // rate-code searches, every requested code is recorded as a code without hotels.
                // This branch reads CurrentSearchParameters without a null check.
                if (notFoundExceptionMessages.Any(IsErrorFromSmartpoint))
                {
                    SearchExceptionType = Enums.SearchExceptionType.UnknownException;
                    Tracker.TrackError(new Exception(notFoundExceptionMessages.Join("; "), notFoundException), null);
                    var currentSearchParameters = searchService.CurrentSearchParameters;
                    if (currentSearchParameters.SearchType == SearchTypes.WithRateCodes)
                    {
                        var allRates = currentSearchParameters.RateCodeChunksForSearch?.SelectMany(chunk => chunk.Select(code => code.Code)).ToList() ?? new List<string>();
                        previousSearchResult = new HotelSearchResult
                        {
                            RateAccessCodesWithoutHotels = allRates,
                        };
                    }
                }
                else if (notFoundException.HasSimilarPlaces)
                {
                    ProcessSimilarNamePlaces();
                }

                var exception = new SmartpointException(notFoundExceptionMessages);
                if (notFoundException.HasSimilarPlaces)
                {
                    // Adds the SimilarNamesExist key with an empty text so that handlers of the
                    // error event can detect it.
                    exception.Messages.Add(SmartpointExceptionType.SimilarNamesExist, string.Empty);
                }

                eventAggregator.PublishOnUIThread(new HostErrorEvent(notFoundExceptionMessages, exception));

                if (exception.Messages.ContainsKey(SmartpointExceptionType.PostalCodeWithTravelScreenPrefs))
                {
                    var message = exception.Messages[SmartpointExceptionType.PostalCodeWithTravelScreenPrefs];
                    eventAggregator.PublishOnUIThread(new TravelscreenPreferencesUsageNotification(message));
                }

                // The lists are cleared on every not-found path before returning (false, false).
                ClearHotels();

                return new GetHotelsResult(false, false);
            }
            catch (SmartpointClientException smartpointClientException)
            {
                loggingService.LogError(smartpointClientException);
                Tracker.TrackError(smartpointClientException, nameof(HotelDataService));
                eventAggregator.PublishOnUIThread(new HostErrorEvent(smartpointClientException.Message, smartpointClientException));

                // For hotel searches it also clears the lists and replaces the address parameters
                // with a fresh instance. That changes what the header and postal-code stamping
                // read afterwards.
                if (smartpointClientException.IsHotelSearch)
                {
                    ClearHotels();
                    if (searchService?.CurrentSearchParameters != null)
                    {
                        searchService.CurrentSearchParameters.HotelAddressParameters = new AddressParameters();
                    }
                }
                
                SearchExceptionType = Enums.SearchExceptionType.UnknownException;
                return new GetHotelsResult(false, false);
            }
            catch (ParseException parseException)
            {
                loggingService.LogError(parseException);
                Tracker.TrackError(parseException, nameof(HotelDataService));
                eventAggregator.PublishOnUIThread(new HostErrorEvent(parseException.Message));

                return new GetHotelsResult(false, false);
            }
            catch (SignedOffException signedOffException)
            {
                loggingService.LogError(signedOffException);
                Tracker.TrackError(signedOffException, nameof(HotelDataService));
                eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent(signedOffException.Message));
                // After a sign-off the lists are cleared and previousSearchResult is loaded again,
                // so the last good result is shown once.
                ClearHotels();
                // When previousSearchResult is null, ProcessHotelsSearchResult returns false and
                // nothing is added. The method returns (false, false) even when hotels were
                // restored.
                ProcessHotelsSearchResult(previousSearchResult);
                return new GetHotelsResult(false, false);
            }
            catch (RatesProviderException ratesProviderException)
            {
                loggingService.LogError(ratesProviderException);
                Tracker.TrackError(ratesProviderException, nameof(HotelDataService));
                eventAggregator.PublishOnUIThread(new HostErrorEvent(ratesProviderException.Message));
                // Records RatesLoadingException and leaves the lists as they were.
                SearchExceptionType = Enums.SearchExceptionType.RatesLoadingException;
                return new GetHotelsResult(false, false);
            }
            catch (Exception exception)
            {
                loggingService.LogError(exception);
                Tracker.TrackError(exception, nameof(HotelDataService));
                eventAggregator.PublishOnUIThread(new HostErrorEvent(exception.Message, exception));

                // Clears the lists only for an "HOC" command that failed with an invalid property
                // number. Other errors keep the hotels already shown.
                if (CheckInvalidPropertyForHoc(commandText, exception))
                {
                    ClearHotels();
                }

                SearchExceptionType = Enums.SearchExceptionType.UnknownException;
                return new GetHotelsResult(false, false);
            }
            finally
            {
                // Runs on every path, cancellation included. The result is still null when the
                // awaited task threw, so the queued messages are then published.
                ShowTerminalRacsInfoMessages(result);
            }
        }

        /// <summary>
        /// Drains the whole queue. When the result has similar places, the messages are dequeued
        /// and dropped rather than kept.
        /// </summary>
        private void ShowTerminalRacsInfoMessages(HotelSearchResult hotelSearchResult)
        {
            while (terminalRacsInfoMessages.Count > 0)
            {
                var racsInfoMessage = terminalRacsInfoMessages.Dequeue();
                if (hotelSearchResult != null && hotelSearchResult.SimilarPlaces?.Any() == true)
                {
                    continue;
                }

                eventAggregator.PublishOnUIThread(racsInfoMessage);
            }
        }

        /// <summary>
        /// For example, "Invalid property" upper-cases to "INVALID PROPERTY", which contains
        /// "INVALID" and so matches. ToUpper uses the current culture.
        /// </summary>
        private bool IsErrorFromSmartpoint(string message)
        {
            loggingService.LogInfo($"Message: {message}");

            string upperMessage = message.ToUpper();
            return specialWordsToDefineErrorMessage.Any(upperMessage.Contains);
        }

        /// <summary>
        /// Hotels take precedence over similar places, and either one returns true. A null result
        /// returns false.
        /// </summary>
        private bool ProcessHotelsSearchResult(HotelSearchResult result)
        {
            loggingService.LogInfo();

            if (result?.Hotels != null && result.Hotels.Any())
            {
                ProcessLoadedHotels(result.Hotels);
                return true;
            }

            if (result?.SimilarPlaces != null && result.SimilarPlaces.Any())
            {
                ProcessSimilarNamePlaces();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks for converted rates in the current currency, reading each hotel's RatesByCurrency
        /// until one matches. It then appends raw hotels and display models in step without
        /// clearing, so callers clear first. Finally it copies CanLoadMore from the service.
        /// </summary>
        private void ProcessLoadedHotels(List<HotelInfo> hotels)
        {
            loggingService.LogInfo();

            if (!currencyConvertionNotificationShown &&
                CurrentCurrency != null &&
                hotels.Any(el => el.RatesByCurrency.ContainsKey(CurrentCurrency) && el.RatesByCurrency[CurrentCurrency].Any(rate => rate.IsCurrencyConverted)))
            {
                currencyConvertionNotificationShown = true;
                eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent("Hotel rates in converted currency are not guaranteed."));
            }
            unmappedHotels.AddRange(hotels);
            var hotelDisplayModels = hotels.Select(i => hotelDisplayInfoFactory.GetHotelInfoModel(i, DefaultRatingType));
            currentHotels.AddRange(hotelDisplayModels);
            CanLoadMore = searchService.CanLoadMoreHotels;
        }

        /// <summary>
        /// Reads CurrentSearchParameters.HotelAddressParameters without null checks.
        /// </summary>
        private void ProcessSimilarNamePlaces()
        {
            loggingService.LogInfo();

            var similarPlaceName = searchService.CurrentSearchParameters.HotelAddressParameters.SimilarPlacesName;
            eventAggregator.PublishOnUIThread(new SimilarNamesResponseReceivedEvent(similarPlaceName));
        }

        /// <summary>
        /// Clears FilteredSortedHotels in place rather than replacing it.
        /// </summary>
        private void ClearHotels()
        {
            loggingService.LogInfo();

            unmappedHotels.Clear();
            currentHotels.Clear();
            FilteredSortedHotels.Clear();
            CanLoadMore = false;
        }

        /// <summary>
        /// Progress is the one event here published on a background thread.
        /// </summary>
        private void SearchProgressChanged(object sender, ProgressChangedArgs args)
        {
            HotelsLoadedPercentage = args.Percentage;
            HotelsFound = args.HotelsFound;
            eventAggregator.PublishOnBackgroundThread(new UpdateHotelsLoadingStatusEvent());
        }

        /// <summary>
        /// Builds the dictionaries once for lookup. A duplicate HotelIdentifier in either list
        /// makes ToDictionary throw. For each reloaded identifier, it copies the service's rates
        /// onto the raw hotel, then refreshes the display model and the overrated flag, then clears
        /// the loading flag if rates are still not loaded.
        /// </summary>
        private void OnRatesReloaded(object sender, RatesReloadedArgs args)
        {
            loggingService.LogInfo();

            var localCurrentHotels = currentHotels.ToDictionary(x => x.HotelIdentifier, x => x);
            var localUnmappedHotels = unmappedHotels.ToDictionary(x => x.HotelIdentifier, x => x);
            args.Hotels.ForEach(hotelIdentifier =>
            {
                var currentHotelLocalResult = localCurrentHotels.TryGetValue(hotelIdentifier, out var currentHotel);
                var unmappedHotelLocalResult = localUnmappedHotels.TryGetValue(hotelIdentifier, out var unmappedHotel);

                if (searchService.LoadedHotels.TryGetValue(hotelIdentifier, out var loadedHotel) && unmappedHotelLocalResult)
                {
                    unmappedHotel.RatesByCurrency = loadedHotel.RatesByCurrency;
                }

                if (currentHotelLocalResult && unmappedHotelLocalResult)
                {
                    hotelDisplayInfoFactory.UpdateHotelRates(currentHotel, unmappedHotel);
                    currentHotel.IsOverrated = unmappedHotel.IsOverrated;
                }

                if (currentHotelLocalResult && !currentHotel.HasLoadedRates && currentHotel.HasLoadingRates)
                {
                    currentHotel.HasLoadingRates = false;
                }
            });

            // HotelsUpdatedEvent is published only when at least one identifier was reloaded.
            if (args.Hotels?.Count > 0)
            {
                eventAggregator.PublishOnUIThread(new HotelsUpdatedEvent());
            }
        }

        /// <summary>
        /// HotelsSearchStartedEvent is published only when the launch parameters carry a terminal
        /// entry.
        /// </summary>
        private void OnSearchStarted()
        {
            loggingService.LogInfo();

            if (!string.IsNullOrEmpty(launchParametersService.LaunchParameters.TerminalEntry))
            {
                eventAggregator.PublishOnUIThread(new HotelsSearchStartedEvent());
            }
        }

        /// <summary>
        /// Clears the lists, then publishes the reset and parsed events in that order. It queues an
        /// informational message except for rate-code and coordinate searches.
        /// </summary>
        private void OnSearchParametersParsed(SearchTypes searchType)
        {
            loggingService.LogInfo();

            ClearHotels();
            eventAggregator.PublishOnUIThread(new HotelsSearchResetEvent(searchType));
            eventAggregator.PublishOnUIThread(new HotelsSearchParametersParsedEvent());

            if (searchType != SearchTypes.WithRateCodes && searchType != SearchTypes.SearchByCoordinates)
            {
                SendSearchInformationalMessage();
            }
        }

        private void SendSearchInformationalMessage()
        {
            loggingService.LogInfo();

            // Reads the provider from the launch parameters, whereas DefaultRatingType reads it
            // from the search parameters.
            var isSabre = launchParametersService.LaunchParameters.GdsProvider == "1P";
            var currentSearchParameters = searchService?.CurrentSearchParameters;
            if (currentSearchParameters == null)
            {
                return;
            }

            var negotiatedCodes = GetNegotiatedCodes().ToList();
            var hasNegotiatedCodes = negotiatedCodes.Any();
            var isNegotiatedCodeNotIncludedForSabre = !isSabre && negotiatedCodes.Any(t => !(currentSearchParameters.TerminalEntry.Contains(string.Format("@{0}", t))
                || currentSearchParameters.TerminalEntry.Contains(string.Format("¤{0}", t))
                || currentSearchParameters.TerminalEntry.Contains(string.Format("+{0}", t))));
            var isPlanCodeNotIncludedForElsavanApollo = isSabre && negotiatedCodes.Any(t => !currentSearchParameters.TerminalEntry.Contains(string.Format("-{0}", t)));

            if (hasNegotiatedCodes && (isNegotiatedCodeNotIncludedForSabre || isPlanCodeNotIncludedForElsavanApollo))
            {
                var informationMessageText = isSabre ? "PLAN CODES INCLUDED" : "NEGOTIATED RATE CODES INCLUDED";
                // Only queued here. It is published when the running LoadHotelsWithTask finishes,
                // unless that result has similar places.
                terminalRacsInfoMessages.Enqueue(new TerminalMessageEvent($"{informationMessageText}: {string.Join(" ", negotiatedCodes.Distinct())}", TerminalMessageType.RateCodesIncluded));
            }
        }

        /// <summary>
        /// Collects negotiated, consortium and exclusive codes in that order and drops
        /// industry-rate codes. Duplicates are kept, and the result is enumerated lazily.
        /// </summary>
        private IEnumerable<string> GetNegotiatedCodes()
        {
            loggingService.LogInfo();

            var allCodes = new List<IRateAccessCode>();
            var currentSearchParameters = searchService?.CurrentSearchParameters;

            if (currentSearchParameters?.NegotiatedCodes != null)
            {
                allCodes.AddRange(currentSearchParameters.NegotiatedCodes);
            }

            if (currentSearchParameters?.ConsortiumCodes != null)
            {
                allCodes.AddRange(currentSearchParameters.ConsortiumCodes);
            }

            if (currentSearchParameters?.FenvatoExclusiveCodes != null)
            {
                allCodes.AddRange(currentSearchParameters.FenvatoExclusiveCodes);
            }

            return allCodes
                .Where(c => c.UsageType != RateAccessCodeUsageType.IndustryRate)
                .Select(c => c.Code);
        }

        /// <summary>
        /// Contains is an exact, case-sensitive match against the upper-cased PCC, so settings
        /// entries match only when they are stored in upper case.
        /// </summary>
        private bool SettingsAaaClubPseudoCityCodesContains(string pcc)
        {
            loggingService.LogInfo($"PCC: {pcc}");

            if (tripleAClubPseudoCityCodes == null)
            {
                tripleAClubPseudoCityCodes = settingsManager.GeneralApplicationSettings.TrpileAClubPseudoCityCodes;
            }
            return tripleAClubPseudoCityCodes.Contains(pcc);
        }

        /// <summary>
        /// The "HOC" prefix check is case-sensitive, while the message comparison ignores case. A
        /// null command returns false.
        /// </summary>
        private bool CheckInvalidPropertyForHoc(string commandText, Exception exception)
        {
            return commandText?.StartsWith("HOC") == true && exception.Message.Equals("INVALID PROPERTY NUMBER", StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion
    }
}
