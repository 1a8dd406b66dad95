/*
 * Drives the hotel results grid as a Caliburn.Micro screen. Search requests arrive as
 * event-aggregator messages or view actions. The actual loading is handed to hotelDataService, and
 * afterwards the displayed page, pagination, sorting, filters, currencies, distance units and
 * warning texts are rebuilt. Every load path follows the same order: OnHotelsLoadingStart, a
 * hotelDataService call, ProcessHotelsLoadResult, then OnHotelsLoadingEnd in a finally block, so
 * loading state is restored even when the call throws. Several private flags break the loops that
 * would form when one property change re-enters another handler. The screen also owns a
 * MapSearchViewModel and a debounce timer for the name search text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Caliburn.Micro;
using Fenvato.BackendService.Models.Response;
using Fenvato.Controls.Common;
using Fenvato.Controls.Controls.Models;
using Fenvato.Controls.Enums;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Events.ViewModelEvents.ShellStateEvents;
using Fenvato.Controls.Helpers;
using Fenvato.Controls.Models;
using Fenvato.Controls.Models.Entities;
using Fenvato.Controls.Models.Hotels;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Models.Terminal.Commands1P;
using Fenvato.Controls.Services.ApplicationDispatcher;
using Fenvato.Controls.Services.Data.HotelData;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Controls.Services.MessageExchange;
using Fenvato.Core.Domain;
using Fenvato.Core.Events;
using TripQuoteChangedEvent = Fenvato.Controls.Events.ViewModelEvents.TripQuoteChangedEvent;
using Fenvato.Core.Exceptions;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.Core.Tracking.Events;
using Fenvato.DataServices.GeoLocation;
using Fenvato.DataServices.Helper;
using Fenvato.DataServices.NewSearchBookService.Search;
using Fenvato.Tracking;
using Fenvato.Tracking.Interfaces;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.Controls.ViewModels
{
    public class HotelsViewModel : Screen,
        IHandle<UpdateHotelsLoadingStatusEvent>,
        IHandle<HotelsUpdatedEvent>,
        IHandleWithTask<TerminalHotelsLoadRequestedEvent>,
        IHandleWithTask<UpdateHotelsAvailabilityEvent>,
        IHandle<SelectHotelByLineNumberEvent>,
        IHandleWithTask<AdvertisementSearchRequestedEvent>,
        IHandleWithTask<HotelsSearchByLocationRequestedEvent>,
        IHandleWithTask<HotelsSearchWithNewRateCodesRequestedEvent>,
        IHandleWithTask<HotelsGridNavigationEvent>,
        IHandleWithTask<HotelsGridSetCurrencyEvent>,
        IHandle<HotelsSearchStartedEvent>,
        IHandle<HotelsSearchResetEvent>,
        IHandle<SetIsLoadingEvent>,
        IHandle<HotelUnselectedEvent>,
        IHandle<DisplayedHotelReloadEvent>,
        IHandle<TripAdvisorReviewsReceived>,
        IHandle<HostErrorEvent>,
        IHandle<SingleHotelFoundEvent>,
        IHandle<TripQuoteChangedEvent>,
        IHandle<CloseShellEvent>,
        IHandle<ClearHotelListEvent>,
        IHandleWithTask<UpdateHotelSearchEvent>,
        IHandle<TerminalCustomActionEvent>,
        IHandle<TravelscreenPreferencesUsageNotification>
    {
        /// <summary>
        /// Debounce delay for the name search box. SearchTextChanged reschedules the timer on every
        /// keystroke, so filtering runs only once, 300 ms after the last key.
        /// </summary>
        public const int SearchKeystrokeTimeoutMilliseconds = 300;

        /// <summary>
        /// Shown by UpdateInfoMessage when an empty result came from a nearby-hotels request. The
        /// other empty-result texts below are picked by UpdateInfoMessage or UpdateLoadMore.
        /// </summary>
        public const string NoHotelsFoundTryMapSearchMessage =
            "NO HOTELS FOUND MATCHING SEARCH CRITERIA. \nPLEASE TRY THE MAP SEARCH";

        public const string NoHotelsMessage = "NO HOTELS FOUND MATCHING SEARCH CRITERIA";
        public const string LocationNotFoundMessage = "PLEASE SELECT A LOCATION FROM THE MAP LOCATION FIELD";

        /// <summary>
        /// The four filter texts below are picked by UpdateLoadMore. The filter applies in every
        /// case; they differ on whether more hotels can still be loaded and on whether the page is
        /// empty or only lacks new hotels.
        /// </summary>
        public const string NoHotelMatchFiltersPressLoadMoreMessage =
            "NO HOTELS FOUND MATCHING FILTER CRITERIA - SELECT LOAD MORE HOTELS TO SEE MORE HOTELS";

        public const string NoHotelMatchFiltersModifyFiltersMessage =
            "NO HOTELS FOUND MATCHING FILTER CRITERIA - MODIFY FILTER CRITERIA TO SEE MORE HOTELS";

        public const string PressLoadMoreMessage =
            "NO ADDITIONAL HOTELS FOUND MATCHING FILTER CRITERIA - SELECT LOAD MORE HOTELS TO SEE MORE HOTELS";

        public const string ModifyFiltersMessage =
            "NO ADDITIONAL HOTELS FOUND MATCHING FILTER CRITERIA - MODIFY FILTER CRITERIA TO SEE MORE HOTELS";

        /// <summary>
        /// Used by UpdateInfoMessage only when the search ended with
        /// SearchExceptionType.RatesLoadingException. Any other failure falls back to
        /// NoHotelsMessage.
        /// </summary>
        public const string RatesLoadingWasFinishedWithError =
            "HOTEL AVAILABILITY IS UNAVAILABLE TO SERVICE YOUR QUERY AT THIS TIME, PLEASE TRY AGAIN AND IF THE ISSUE CONTINUES CONTACT YOUR HELP DESK REPRESENTATIVE.";

        /// <summary>
        /// Sent to the terminal as a hyperlink when a line-number selection lands on a hotel hidden
        /// by filters. Clicking it comes back as a TerminalCustomActionEvent of type
        /// SelectFilteredOutHotel.
        /// </summary>
        private const string LineSelectionFailedBecauseOfFilterMessage =
            "NO HOTELS FOUND MATCHING FILTER CRITERIA. CLICK {HERE} TO REMOVE FILTERS";

        private const string NoHotelsFoundMessage =
            "NO ADDITIONAL HOTELS FOUND";

        /// <summary>
        /// Key that ties the timer created in the constructor to ScheduleNextCallback in
        /// SearchTextChanged. Both calls must use the same name.
        /// </summary>
        private const string FilterCallbackName = "Filter";

        /// <summary>
        /// {0} is filled with a space-separated list of rate codes in
        /// UpdateRateCodesWarningMessage.
        /// </summary>
        private const string UsedRateAccessCodesWarningMessageFormat = "Hotel results are based on {0}";

        private const string NoRateAccessCodesWarningMessage =
            "Hotel results are based on no negotiated rate codes";

        /// <summary>
        /// Prepended in RaiseTerminalCustomMessageEvent to every location or address echoed to the
        /// terminal.
        /// </summary>
        private const string TerminalMapSearchPrefix = "MAP SEARCH: ";

        private readonly IEventAggregator eventAggregator;
        private readonly IHotelDataService hotelDataService;
        private readonly IApplicationDispatcherService dispatcherService;
        private readonly ILaunchParametersService launchParametersService;
        private readonly ISearchService searchService;
        private readonly IMessageBusListenerService messageBusListenerService;
        private readonly ISettingsManager settingsManager;
        private readonly ILoggingService loggingService;
        private readonly IStatisticTrackingService statisticTrackingService;
        private readonly IHotelRetailStateService hotelRetailStateService;
        /// <summary>
        /// Owns the debounced name-search timer, registered once in the constructor under
        /// FilterCallbackName.
        /// </summary>
        private readonly CallbackScheduler scheduler;

        /// <summary>
        /// Set in OnHotelsLoadingStart and read after loading by UpdateInfoMessage and
        /// ShowNoHotelsFoundMessage. It lets empty-result messages depend on which kind of request
        /// produced the list.
        /// </summary>
        private LoadHotelsRequestType currentLoadHotelsRequestType;
        /// <summary>
        /// While true, SelectHotel() returns at once. It is raised around code that assigns
        /// SelectedHotel itself, so the view's selection callback does not send a second select to
        /// the data service.
        /// </summary>
        private bool keepSelectedHotel;
        /// <summary>
        /// The item from the previous grid click. The list-selection analytics counter is increased
        /// only when the clicked item differs from this one.
        /// </summary>
        private HotelInfoDisplayModel selectedGridByClickHotel;
        /// <summary>
        /// The two sort entry points guard each other. SetSorting raises this flag so the dropdown
        /// handler ignores the SelectedSortType change it causes, and SortBySelectionChanged raises
        /// the column-header flag for the same reason.
        /// </summary>
        private bool suppressSortingByDropdown;
        private bool suppressSortingByColumnHeader;
        /// <summary>
        /// While true, CurrencyChanged returns without reloading. It is raised while
        /// SelectedCurrency is changed in code, in UpdateCurrencies and the
        /// HotelsGridSetCurrencyEvent handler.
        /// </summary>
        private bool preventCurrencyChangedHandling;
        /// <summary>
        /// Set by OnRateValueClicked so that the grid item click caused by the same mouse action is
        /// swallowed once by OnHotelGridItemClick.
        /// </summary>
        private bool isBestRateClick;

        /// <summary>
        /// Raised at the end of the HotelsSearchStartedEvent handler, after filters, selection and
        /// popups have been reset.
        /// </summary>
        public event Action NewSearchStarted;

        #region Public Properties

        private bool isTextSearchBtnPressed;

        public bool IsTextSearchBtnPressed
        {
            get { return isTextSearchBtnPressed; }
            set
            {
                if (Equals(isTextSearchBtnPressed, value))
                {
                    return;
                }

                isTextSearchBtnPressed = value;
                NotifyOfPropertyChange("IsTextSearchBtnPressed");
            }
        }

        private bool isHotelListVisible;

        public bool IsHotelListVisible
        {
            get
            {
                return isHotelListVisible;
            }

            set
            {
                if (Equals(isHotelListVisible, value))
                {
                    return;
                }

                isHotelListVisible = value;
                NotifyOfPropertyChange("IsHotelListVisible");
            }
        }

        private MapSearchViewModel mapSearchViewModel;

        public MapSearchViewModel MapSearchViewModel
        {
            get { return mapSearchViewModel; }
            set
            {
                if (mapSearchViewModel == value)
                {
                    return;
                }

                mapSearchViewModel = value;
                NotifyOfPropertyChange("MapSearchViewModel");
            }
        }

        private RangeObservableCollection<HotelInfoDisplayModel> displayedHotels;

        public RangeObservableCollection<HotelInfoDisplayModel> DisplayedHotels
        {
            get { return displayedHotels; }
            set
            {
                if (displayedHotels == value)
                {
                    return;
                }

                displayedHotels = value;
                NotifyOfPropertyChange("DisplayedHotels");
            }
        }

        public string BingApiKey
        {
            get
            {
                return settingsManager.GeolocationSettings.BingApiKey;
            }
        }

        /// <summary>
        /// A new two-item list is built on every read; the order is miles, then kilometres.
        /// </summary>
        public List<string> DistanceUnitList
        {
            get
            {
                return new List<string>
                {
                    DistanceUnitsConstants.Miles,
                    DistanceUnitsConstants.Kilometers
                };
            }
        }

        private HotelInfoDisplayModel selectedHotel;

        public HotelInfoDisplayModel SelectedHotel
        {
            get { return selectedHotel; }
            set
            {
                if (selectedHotel == value)
                {
                    return;
                }

                selectedHotel = value;
                NotifyOfPropertyChange("SelectedHotel");
            }
        }

        private HotelFilteringParameters hotelFilteringParameters;

        public HotelFilteringParameters HotelFilteringParameters
        {
            get { return hotelFilteringParameters; }
            set
            {
                if (hotelFilteringParameters == value)
                {
                    return;
                }

                hotelFilteringParameters = value;
                NotifyOfPropertyChange("HotelFilteringParameters");
            }
        }

        private HotelSortingParameters hotelSortingParameters;

        public HotelSortingParameters HotelSortingParameters
        {
            get { return hotelSortingParameters; }
            set
            {
                if (hotelSortingParameters == value)
                {
                    return;
                }

                hotelSortingParameters = value;
                NotifyOfPropertyChange("HotelSortingParameters");
            }
        }

        private CurrencyParameters currencyParameters;

        public CurrencyParameters CurrencyParameters
        {
            get { return currencyParameters; }
            set
            {
                if (currencyParameters == value)
                {
                    return;
                }

                currencyParameters = value;
                NotifyOfPropertyChange("CurrencyParameters");
            }
        }

        private PaginationParameters paginationParameters;

        public PaginationParameters PaginationParameters
        {
            get { return paginationParameters; }
            set
            {
                if (paginationParameters == value)
                {
                    return;
                }

                paginationParameters = value;
                NotifyOfPropertyChange("PaginationParameters");
            }
        }

        private string selectedDistanceUnit;

        public string SelectedDistanceUnit
        {
            get { return selectedDistanceUnit; }
            set
            {
                if (string.Equals(selectedDistanceUnit, value, StringComparison.Ordinal))
                {
                    return;
                }

                selectedDistanceUnit = value;
                NotifyOfPropertyChange("SelectedDistanceUnit");
            }
        }

        /// <summary>
        /// The four IsSortBy*Enabled properties read this flag, so the setter raises change
        /// notifications for them as well. That way the rate-type sort options are greyed out while
        /// loading and re-evaluated when it ends.
        /// </summary>
        private bool isLoading;

        public bool IsLoading
        {
            get { return isLoading; }
            set
            {
                if (Equals(isLoading, value))
                {
                    return;
                }

                isLoading = value;
                NotifyOfPropertyChange("IsSortByNegotiatedEnabled");
                NotifyOfPropertyChange("IsSortByConsortiumEnabled");
                NotifyOfPropertyChange("IsSortByExclusiveEnabled");
                NotifyOfPropertyChange("IsSortByOtherEnabled");
                NotifyOfPropertyChange("IsLoading");
            }
        }

        private bool isPageTextBoxFocused;

        public bool IsPageTextBoxFocused
        {
            get { return isPageTextBoxFocused; }
            set
            {
                if (Equals(isPageTextBoxFocused, value))
                {
                    return;
                }

                isPageTextBoxFocused = value;
                NotifyOfPropertyChange("IsPageTextBoxFocused");
            }
        }

        private bool showAverageRates;

        public bool ShowAverageRates
        {
            get { return showAverageRates; }
            set
            {
                if (Equals(showAverageRates, value))
                {
                    return;
                }

                showAverageRates = value;
                NotifyOfPropertyChange("ShowAverageRates");
            }
        }

        private bool canShowAverageRates;

        public bool CanShowAverageRates
        {
            get { return canShowAverageRates; }
            set
            {
                if (Equals(canShowAverageRates, value))
                {
                    return;
                }

                canShowAverageRates = value;
                NotifyOfPropertyChange("CanShowAverageRates");
            }
        }

        /// <summary>
        /// True only when not loading and at least one filtered, sorted hotel carries a corporate
        /// negotiated rate. A null hotel list gives false. The three properties below apply the
        /// same rule to consortium, exclusive and other rates.
        /// </summary>
        public bool IsSortByNegotiatedEnabled
        {
            get
            {
                if (!IsLoading && hotelDataService.FilteredSortedHotels != null)
                {
                    return hotelDataService.FilteredSortedHotels.Any(t => t.CorporateNegotiatedRate != null);
                }

                return false;
            }
        }

        public bool IsSortByConsortiumEnabled
        {
            get
            {
                if (!IsLoading && hotelDataService.FilteredSortedHotels != null)
                {
                    return hotelDataService.FilteredSortedHotels.Any(t => t.ConsortiumRate != null);
                }

                return false;
            }
        }

        public bool IsSortByExclusiveEnabled
        {
            get
            {
                if (!IsLoading && hotelDataService.FilteredSortedHotels != null)
                {
                    return hotelDataService.FilteredSortedHotels.Any(t => t.FenvatoExclusiveRate != null);
                }

                return false;
            }
        }

        public bool IsSortByOtherEnabled
        {
            get
            {
                if (!IsLoading && hotelDataService.FilteredSortedHotels != null)
                {
                    return hotelDataService.FilteredSortedHotels.Any(t => t.OtherRate != null);
                }

                return false;
            }
        }

        private bool isRateCodesWarningMessageVisible;

        public bool IsRateCodesWarningMessageVisible
        {
            get { return isRateCodesWarningMessageVisible; }
            set
            {
                if (Equals(isRateCodesWarningMessageVisible, value))
                {
                    return;
                }

                isRateCodesWarningMessageVisible = value;
                NotifyOfPropertyChange("IsRateCodesWarningMessageVisible");
            }
        }

        private TravelScreenPreferences travelScreenPrefs;

        public TravelScreenPreferences TravelScreenPrefs
        {
            get { return travelScreenPrefs; }
            set
            {
                if (travelScreenPrefs == value)
                {
                    return;
                }

                travelScreenPrefs = value;
                NotifyOfPropertyChange("TravelScreenPrefs");
            }
        }

        private string rateCodesWarningMessage;

        public string RateCodesWarningMessage
        {
            get { return rateCodesWarningMessage; }
            set
            {
                if (string.Equals(rateCodesWarningMessage, value, StringComparison.Ordinal))
                {
                    return;
                }

                rateCodesWarningMessage = value;
                NotifyOfPropertyChange("RateCodesWarningMessage");
            }
        }

        private bool isLoadMoreButtonVisible;

        public bool IsLoadMoreButtonVisible
        {
            get { return isLoadMoreButtonVisible; }
            set
            {
                if (Equals(isLoadMoreButtonVisible, value))
                {
                    return;
                }

                isLoadMoreButtonVisible = value;
                NotifyOfPropertyChange("IsLoadMoreButtonVisible");
            }
        }

        private string loadMoreWarning;

        public string LoadMoreWarning
        {
            get { return loadMoreWarning; }
            set
            {
                if (string.Equals(loadMoreWarning, value, StringComparison.Ordinal))
                {
                    return;
                }

                loadMoreWarning = value;
                NotifyOfPropertyChange("LoadMoreWarning");
            }
        }

        private string informationalMessage;

        public string InformationalMessage
        {
            get { return informationalMessage; }
            set
            {
                if (string.Equals(informationalMessage, value, StringComparison.Ordinal))
                {
                    return;
                }

                informationalMessage = value;
                NotifyOfPropertyChange("InformationalMessage");
            }
        }

        private string hotelsLoadingText;

        public string HotelsLoadingText
        {
            get { return hotelsLoadingText; }
            set
            {
                if (string.Equals(hotelsLoadingText, value, StringComparison.Ordinal))
                {
                    return;
                }

                hotelsLoadingText = value;
                NotifyOfPropertyChange("HotelsLoadingText");
            }
        }

        private string headerText;

        public string HeaderText
        {
            get { return headerText; }
            set
            {
                if (string.Equals(headerText, value, StringComparison.Ordinal))
                {
                    return;
                }

                headerText = value;
                NotifyOfPropertyChange("HeaderText");
            }
        }

        private bool resetHotelsListScroll;

        public bool ResetHotelsListScroll
        {
            get { return resetHotelsListScroll; }
            set
            {
                if (Equals(resetHotelsListScroll, value))
                {
                    return;
                }

                resetHotelsListScroll = value;
                NotifyOfPropertyChange("ResetHotelsListScroll");
            }
        }

        private int tripQuotesCount;

        public int TripQuotesCount
        {
            get
            {
                return tripQuotesCount;
            }

            set
            {
                if (Equals(tripQuotesCount, value))
                {
                    return;
                }

                tripQuotesCount = value;
                NotifyOfPropertyChange("TripQuotesCount");
            }
        }

        public bool CanReorderHotels
        {
            get
            {
                return hotelDataService.CanReorderHotels;
            }
        }

        /// <summary>
        /// True only when the launch parameters name the "1P" provider. Missing launch parameters
        /// give false. The value switches command building, currency warnings and the new-search
        /// path.
        /// </summary>
        public bool IsWorldspanProvider
        {
            get
            {
                return launchParametersService.LaunchParameters?.GdsProvider == "1P";
            }
        }

        private bool scrollToNew;

        public bool ScrollToNew
        {
            get
            {
                return scrollToNew;
            }

            set
            {
                if (Equals(scrollToNew, value))
                {
                    return;
                }

                scrollToNew = value;
                NotifyOfPropertyChange("ScrollToNew");
            }
        }

        private bool isRatingControlClicked;

        /// <summary>
        /// Set by OnRatingTooltipClick and cleared at the end of the next OnHotelGridItemClick, so
        /// a click on the rating tooltip does not also select the row.
        /// </summary>
        private bool IsRatingControlClicked
        {
            get { return isRatingControlClicked; }
            set
            {
                if (Equals(isRatingControlClicked, value))
                {
                    return;
                }

                isRatingControlClicked = value;
                NotifyOfPropertyChange("IsRatingControlClicked");
            }
        }

        /// <summary>
        /// Counts loaded hotels, not displayed ones. One loaded hotel that is filtered off the page
        /// still counts as a single hit.
        /// </summary>
        private bool SingleHotelFound
        {
            get
            {
                return hotelDataService.LoadedHotelsCount == 1;
            }
        }

        private int postponedSelectionLineNumber;

        /// <summary>
        /// Line number of a terminal selection that failed because the hotel was filtered out. The
        /// TerminalCustomActionEvent handler replays it after clearing filters.
        /// </summary>
        private int PostponedSelectionLineNumber
        {
            get { return postponedSelectionLineNumber; }
            set
            {
                if (Equals(postponedSelectionLineNumber, value))
                {
                    return;
                }

                postponedSelectionLineNumber = value;
                NotifyOfPropertyChange("PostponedSelectionLineNumber");
            }
        }

        private IEnumerable<SortByComboBoxItem> sortByItems;

        /// <summary>
        /// Built once by UpdateSortByItems. Later calls only flip the IsEnabled flags of the
        /// rate-type entries, so the view keeps the same item objects.
        /// </summary>
        public IEnumerable<SortByComboBoxItem> SortByItems
        {
            get
            {
                return sortByItems;
            }

            private set
            {
                if (sortByItems == value)
                {
                    return;
                }
                sortByItems = value;
                NotifyOfPropertyChange("SortByItems");
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The geolocation, location-description and other services are only passed on to the
        /// MapSearchViewModel created here. The parameter objects are created before that view
        /// model, and before the timer and the restored state are set.
        /// </summary>
        public HotelsViewModel(IEventAggregator eventAggregator,
            IHotelDataService hotelDataService,
            IGeoLocationService geoLocationService,
            IStatisticTrackingService statisticTrackingService,
            IApplicationDispatcherService dispatcherService,
            ISearchService searchService,
            ILaunchParametersService launchParametersService,
            IMessageBusListenerService messageBusListenerService,
            ILocationDescriptionService locationDescriptionService,
            ISettingsManager settingsManager,
            IHotelRetailStateService hotelRetailStateService,
            ILoggingService loggingService)
        {
            this.eventAggregator = eventAggregator;
            this.hotelDataService = hotelDataService;
            this.dispatcherService = dispatcherService;
            this.searchService = searchService;
            this.launchParametersService = launchParametersService;
            this.messageBusListenerService = messageBusListenerService;
            this.settingsManager = settingsManager;
            this.loggingService = loggingService;
            this.statisticTrackingService = statisticTrackingService;
            this.hotelRetailStateService = hotelRetailStateService;

            // Registers every IHandle/IHandleWithTask interface listed on the class with the
            // aggregator.
            this.eventAggregator.Subscribe(this);

            this.HotelSortingParameters = new HotelSortingParameters();
            this.CurrencyParameters = new CurrencyParameters();
            this.HotelFilteringParameters = new HotelFilteringParameters(hotelRetailStateService);
            this.PaginationParameters = new PaginationParameters();
            this.TravelScreenPrefs = new TravelScreenPreferences();
            this.DisplayedHotels = new RangeObservableCollection<HotelInfoDisplayModel>();

            this.IsTextSearchBtnPressed = false;
            this.IsHotelListVisible = true;

            this.MapSearchViewModel = new MapSearchViewModel(this.eventAggregator, geoLocationService, this.hotelDataService,
                dispatcherService, launchParametersService, locationDescriptionService, searchService,
                loggingService, statisticTrackingService);

            this.scheduler = new CallbackScheduler();
            // The timer callback does no UI work itself. UpdateHotelsOnTextChanged marshals its
            // work onto the dispatcher.
            this.scheduler.InitNewTimerWithCallback(FilterCallbackName, _ =>
            {
                this.UpdateHotelsOnTextChanged();
            });

            // Restores the average-rate toggle and the refundable filter from the retail state's
            // initial snapshot, when one exists.
            if (hotelRetailStateService != null && this.hotelRetailStateService.InitialState != null)
            {
                this.ShowAverageRates = hotelRetailStateService.InitialState.ShowAverageRates;
                this.HotelFilteringParameters.IsRefundableFilter = hotelRetailStateService.InitialState.HotelRefundableFilterIncluded;
            }

            // Builds the sort dropdown. The rate-type entries are enabled only if the data service
            // already holds hotels with those rates.
            UpdateSortByItems();
        }

        #endregion

        #region Public Methods.

        /// <summary>
        /// Called when the user picks a distance unit. It returns early when the data service
        /// already uses that unit. Otherwise it updates the service and the map, then reloads while
        /// keeping the current page.
        /// </summary>
        public async Task UpdateDistanceUnits()
        {
            loggingService.LogInfo();

            var useKilometers = SelectedDistanceUnit == DistanceUnitsConstants.Kilometers;
            if (hotelDataService.UseKilometers == useKilometers)
            {
                return;
            }

            hotelDataService.UseKilometers = useKilometers;

            await MapSearchViewModel.UpdateDistanceUnits(useKilometers);
            // resetPagination is false so the user stays on the same page; only the distance
            // values change, not the result set.
            ReloadDisplayedHotels(resetPagination: false);
        }

        #endregion

        #region Handlers

        public void Handle(UpdateHotelsLoadingStatusEvent message)
        {
            loggingService.LogInfo(nameof(UpdateHotelsLoadingStatusEvent));

            UpdateHotelLoadingText();
        }

        /// <summary>
        /// Rates changed in place, so the current page is rebuilt without jumping to page one.
        /// RatesUpdatedEvent is published after the grid holds the new models.
        /// </summary>
        public void Handle(HotelsUpdatedEvent message)
        {
            loggingService.LogInfo(nameof(HotelsUpdatedEvent));

            ReloadDisplayedHotels(resetPagination: false);
            eventAggregator.PublishOnUIThread(new RatesUpdatedEvent());
        }

        /// <summary>
        /// Runs when a new search begins. It clears the text-search toggle, filters, the
        /// data-service selection, the map directions and the preferences message, then raises
        /// NewSearchStarted.
        /// </summary>
        public void Handle(HotelsSearchStartedEvent message)
        {
            loggingService.LogInfo(nameof(HotelsSearchStartedEvent));

            UpdateHeaderText(false);
            CloseRateCodesWarningMessage();

            IsTextSearchBtnPressed = false;
            HotelFilteringParameters.Reset();
            hotelDataService.UnselectHotel();
            MapSearchViewModel.CloseDirectionsSection();
            TravelScreenPrefs.CloseTravelScreenPrefsMessage();
            NewSearchStarted?.Invoke();
        }

        /// <summary>
        /// Map and list are cleared only for terminal or advertisement searches, or when a nearby
        /// search hotel is given; other searches keep them visible until results arrive. The
        /// selected hotel is never cleared here, and the header falls back to dates only.
        /// </summary>
        public void Handle(HotelsSearchResetEvent message)
        {
            loggingService.LogInfo($"{nameof(HotelsSearchResetEvent)}. UpcomingSearchType: {message.UpcomingSearchType}");

            var showHotelsListLoading = message.UpcomingSearchType == SearchTypes.FromTerminal
                                        || message.UpcomingSearchType == SearchTypes.ByAdvertisement
                                        || message.NearbySearchHotel != null;

            ClearSearchResultData(resetMap: showHotelsListLoading, resetHotelsList: showHotelsListLoading, resetSelectedHotel: false);
            UpdateHeaderText(true);
        }

        /// <summary>
        /// A terminal command that arrives while the data service is still loading is dropped. A
        /// second load never overlaps the first.
        /// </summary>
        public async Task Handle(TerminalHotelsLoadRequestedEvent message)
        {
            loggingService.LogInfo($"{nameof(TerminalHotelsLoadRequestedEvent)}. CommandText: {message.CommandText}");

            if (hotelDataService.IsLoading)
            {
                return;
            }

            using (var operation = Tracker.StartOperation<IRequestTelemetryData>("Terminal hotels search"))
            {
                var requestType = LoadHotelsRequestType.Terminal;
                OnHotelsLoadingStart(requestType);
                try
                {
                    var result = await hotelDataService.LoadHotels(message.CommandText, SearchTypes.FromTerminal);
                    // The telemetry operation is passed on so that ProcessHotelsLoadResult can
                    // stop it early when a single hotel is found.
                    await ProcessHotelsLoadResult(result, operation);
                }
                finally
                {
                    OnHotelsLoadingEnd(requestType);
                }
            }
        }

        public async Task Handle(UpdateHotelsAvailabilityEvent message)
        {
            loggingService.LogInfo($"{nameof(UpdateHotelsAvailabilityEvent)}");

            var hotelLineNumber = message.HotelSelectedLine;
            if (hotelLineNumber > hotelDataService.DisplayedHotelsCount || hotelLineNumber < 1)
            {
                message.SetResult(CommandResponse.ParametersAreInvalid);
                return;
            }

            var requestType = LoadHotelsRequestType.Terminal;
            OnHotelsLoadingStart(requestType);
            try
            {
                var result = await hotelDataService.LoadSelectedHotelWithNewAvailability(message.HotelSelectedLine,
                    message.NewSearchParameters);
                await ProcessHotelsLoadResult(result);
            }
            finally
            {
                OnHotelsLoadingEnd(requestType);
            }

            // After the reload, the first displayed hotel becomes the selection. Success is
            // reported whatever the load outcome was.
            if (DisplayedHotels.Count > 0)
            {
                SelectedHotel = DisplayedHotels.FirstOrDefault();
            }

            message.SetResult(CommandResponse.Success);
        }

        /// <summary>
        /// Reruns the current terminal search with a changed command and no telemetry operation.
        /// Success is reported once loading has ended.
        /// </summary>
        public async Task Handle(UpdateHotelSearchEvent message)
        {
            loggingService.LogInfo($"{nameof(UpdateHotelSearchEvent)}. CommandText: {message.CommandText}");

            var requestType = LoadHotelsRequestType.Terminal;
            OnHotelsLoadingStart(requestType);
            try
            {
                var result = await hotelDataService.UpdateHotelSearch(message.CommandText);
                await ProcessHotelsLoadResult(result);
            }
            finally
            {
                OnHotelsLoadingEnd(requestType);
            }

            message.SetResult(CommandResponse.Success);
        }

        /// <summary>
        /// Selects a hotel by its terminal line number. The handler first switches to the page that
        /// holds the hotel, then selects it in the data service, then mirrors that selection into
        /// SelectedHotel.
        /// </summary>
        public async void Handle(SelectHotelByLineNumberEvent message)
        {
            loggingService.LogInfo($"{nameof(SelectHotelByLineNumberEvent)}. LineNumber: {message.LineNumber}");

            var lineNumber = message.LineNumber;
            if (!hotelDataService.IsHotelLoaded(lineNumber))
            {
                message.SetResult(CommandResponse.InvalidColumnRequested);
                return;
            }

            var hotels = hotelDataService.FilteredSortedHotels;
            var targetHotel = hotels?.FirstOrDefault(h => h.LineNumber == lineNumber);
            if (targetHotel != null)
            {
                var indexOfHotel = hotels.IndexOf(targetHotel);
                // Converts the 0-based position in the filtered, sorted list to a 1-based page.
                // Position 23 with a page size of 10 gives 23 / 10 + 1 = page 3. When the hotel is
                // filtered out, targetHotel is null and the page stays as it is.
                PaginationParameters.CurrentPage = indexOfHotel / PaginationParameters.PageSize + 1;
                ReloadPaginatedHotels();
            }
            await hotelDataService.SelectHotel(lineNumber);

            // The flag stops the view's SelectHotel callback from selecting the same hotel in the
            // data service a second time. The finally block clears it even if the assignment
            // throws.
            keepSelectedHotel = true;
            try
            {
                SelectedHotel = DisplayedHotels.FirstOrDefault(i => i.LineNumber == lineNumber);
            }
            finally
            {
                keepSelectedHotel = false;
            }

            message.SetResult(CommandResponse.Success);

            // A null selection here means the hotel is loaded but not on the displayed page,
            // usually because of a filter. The line number is kept and the terminal gets a
            // clickable message to retry without filters.
            if (SelectedHotel == null)
            {
                PostponedSelectionLineNumber = lineNumber;
                eventAggregator.PublishOnUIThread(new TerminalCustomMessageEvent(LineSelectionFailedBecauseOfFilterMessage,
                    TagType.Hyperlink, TerminalCustomActionType.SelectFilteredOutHotel));
            }
        }

        /// <summary>
        /// Handles the terminal hyperlink sent by the line-selection handler. It clears the
        /// text-search toggle and all filters, then republishes the selection with the stored line
        /// number.
        /// </summary>
        public void Handle(TerminalCustomActionEvent message)
        {
            loggingService.LogInfo($"{nameof(TerminalCustomActionEvent)}. ActionType: {message?.ActionType}");

            if (message?.ActionType == TerminalCustomActionType.SelectFilteredOutHotel)
            {
                IsTextSearchBtnPressed = false;
                HotelFilteringParameters.Reset();

                eventAggregator.PublishOnUIThread(new SelectHotelByLineNumberEvent(PostponedSelectionLineNumber));
            }
        }

        public void Handle(SetIsLoadingEvent message)
        {
            loggingService.LogInfo($"{nameof(SetIsLoadingEvent)}. IsLoading: {message.IsLoading}");
            IsLoading = message.IsLoading;
        }

        /// <summary>
        /// Loads a hotel identified by chain code and property id around the given location, then
        /// tries to select that exact hotel among the displayed results.
        /// </summary>
        public async Task Handle(AdvertisementSearchRequestedEvent message)
        {
            loggingService.LogInfo($"{nameof(AdvertisementSearchRequestedEvent)}. Hotel: {message.ChainCode} {message.PropertyId}. Location: {message.Location}");

            using (Tracker.StartOperation<IRequestTelemetryData>("Advertisement hotels search"))
            {
                var requestType = LoadHotelsRequestType.Advertisment;
                OnHotelsLoadingStart(requestType);
                try
                {
                    var hotelIdentifier = new HotelIdentifier(message.ChainCode, message.PropertyId);
                    var result = await hotelDataService.LoadHotelByAdsIdentifier(hotelIdentifier, message.Location);
                    await ProcessHotelsLoadResult(result);

                    var hotelToSelect = DisplayedHotels.FirstOrDefault(h => h.HotelIdentifier.Equals(hotelIdentifier));
                    // The assignment is skipped only when the hotel is not found and exactly one
                    // hotel is displayed; that case is left to the single-hotel path. In every
                    // other case the selection becomes the match, or null when there is none.
                    if (hotelToSelect != null || DisplayedHotels.Count != 1)
                    {
                        SelectedHotel = hotelToSelect;
                    }
                }
                finally
                {
                    OnHotelsLoadingEnd(requestType);
                }
            }
        }

        /// <summary>
        /// The switch runs on a thread-pool task. Each GoTo method updates the page number and then
        /// posts ReloadPaginatedHotels back to the UI thread through the dispatcher service.
        /// Directions other than these three are ignored.
        /// </summary>
        public async Task Handle(HotelsGridNavigationEvent message)
        {
            loggingService.LogInfo($"{nameof(HotelsGridNavigationEvent)}. Direction {message.Direction}");

            await Task.Factory.StartNew(() =>
            {
                switch (message.Direction)
                {
                    case NavigationDirection.PageHome:
                        GoToHomePage();
                        break;

                    case NavigationDirection.PageNext:
                        GoToNextPage();
                        break;

                    case NavigationDirection.PagePrevious:
                        GoToPreviousPage();
                        break;
                }
            });
        }

        /// <summary>
        /// Sets the grid currency from a terminal code. The flag keeps CurrencyChanged from
        /// reacting while SelectedCurrency is assigned. After the flag is cleared, CurrencyChanged
        /// is called explicitly, so the reload happens exactly once.
        /// </summary>
        public async Task Handle(HotelsGridSetCurrencyEvent message)
        {
            loggingService.LogInfo($"{nameof(HotelsGridSetCurrencyEvent)}. Currency {message.CurrencyCode}");

            preventCurrencyChangedHandling = true;

            var currency = CurrencyParameters.AllCurrencies.FirstOrDefault(c => c.Code == message.CurrencyCode);
            // An unknown code leaves the selected currency unchanged. The flag is cleared before
            // returning so later currency changes are not ignored.
            if (currency == null)
            {
                preventCurrencyChangedHandling = false;
                message.SetResult(CommandResponse.InvalidCurrencyCode);
                return;
            }

            CurrencyParameters.SelectedCurrency = currency;

            preventCurrencyChangedHandling = false;
            await CurrencyChanged();
        }

        public void Handle(DisplayedHotelReloadEvent message)
        {
            loggingService.LogInfo(nameof(DisplayedHotelReloadEvent));

            ReloadPaginatedHotels();
        }

        public void Handle(TripQuoteChangedEvent message)
        {
            // Only Count actions are handled; other trip-quote actions are ignored here.
            if (message.Action == TripQuoteAction.Count)
            {
                loggingService.LogInfo($"{nameof(TripQuoteChangedEvent)}. TripQuotesCount: {message.Count}");
                TripQuotesCount = message.Count;
            }
        }

        /// <summary>
        /// Runs the startup search from the launch parameters. Nothing happens when they have no
        /// terminal entry.
        /// </summary>
        public async Task LoadInitialHotels()
        {
            loggingService.LogInfo();

            if (string.IsNullOrEmpty(launchParametersService?.LaunchParameters?.TerminalEntry))
            {
                return;
            }

            // Begin-publish queues the reset on the UI thread without waiting for it, so the load
            // below can start at once.
            eventAggregator.BeginPublishOnUIThread(new HotelsSearchResetEvent(SearchTypes.FromTerminal));
            loggingService.LogInfo(nameof(HotelsSearchResetEvent) + " has been BeginPublishOnUIThread");

            using (var operation = Tracker.StartOperation<IRequestTelemetryData>("Initial hotels loading"))
            {
                var requestType = LoadHotelsRequestType.Initial;
                OnHotelsLoadingStart(requestType);
                try
                {
                    var result = await hotelDataService.LoadHotels();
                    await ProcessHotelsLoadResult(result, operation);
                }
                finally
                {
                    OnHotelsLoadingEnd(requestType);
                }
            }
        }

        /// <summary>
        /// The More request type makes OnHotelsLoadingStart hide the Load More button. It also
        /// makes OnHotelsLoadingEnd set ScrollToNew so the grid scrolls to the appended hotels.
        /// </summary>
        public async Task LoadMoreHotels()
        {
            loggingService.LogInfo();

            using (var operation = Tracker.StartOperation<IRequestTelemetryData>("Load More Hotels"))
            {
                var requestType = LoadHotelsRequestType.More;
                OnHotelsLoadingStart(requestType);
                try
                {
                    var result = await hotelDataService.LoadMoreHotels();
                    await ProcessHotelsLoadResult(result, operation);
                }
                finally
                {
                    OnHotelsLoadingEnd(requestType);
                }
            }
        }

        /// <summary>
        /// The hotel's address is echoed to the terminal before the search starts. A null hotel or
        /// address skips the echo, but the data service is still asked for nearby hotels.
        /// </summary>
        public async Task FindNearbyHotels(HotelInfoDisplayModel hotel)
        {
            loggingService.LogInfo($"Hotel: {hotel?.HotelIdentifier}");

            using (var operation = Tracker.StartOperation<IRequestTelemetryData>("Find nearby hotels"))
            {
                var requestType = LoadHotelsRequestType.Nearby;
                OnHotelsLoadingStart(requestType);
                try
                {
                    if (hotel?.Address != null)
                    {
                        var hotelAddress = hotel.Address;
                        RaiseTerminalCustomMessageEvent(hotelAddress);
                    }

                    var result = await hotelDataService.LoadNearbyHotels(hotel);
                    await ProcessHotelsLoadResult(result, operation);
                }
                finally
                {
                    OnHotelsLoadingEnd(requestType);
                }
            }
        }

        /// <summary>
        /// Clears the per-row "rates loading" state. The hotel is dereferenced at once, so it must
        /// not be null.
        /// </summary>
        public void ShowHotelRates(HotelInfoDisplayModel hotel)
        {
            loggingService.LogInfo($"Hotel: {hotel.HotelIdentifier}");

            hotel.HasLoadingRates = false;
        }

        /// <summary>
        /// Only hotels that have a review-site id open the reviews. Otherwise the call returns
        /// without publishing.
        /// </summary>
        public void OpenTripAdvisorReviews(HotelInfoDisplayModel hotel)
        {
            loggingService.LogInfo($"Hotel: {hotel?.HotelIdentifier}");

            if (string.IsNullOrEmpty(hotel?.Rating?.TripAdvisorId))
            {
                return;
            }
            loggingService.LogInfo("OpenTripAdvisorReviews" + " has been PublishOnUIThread");
            eventAggregator.PublishOnUIThread(new OpenTripAdvisorReviews(hotel.HotelIdentifier, hotel.ShortName,
                hotel.Rating.TripAdvisorId));
        }

        /// <summary>
        /// Only a response with zero reviews changes a row. The matching displayed hotel is looked
        /// up by its review-site id.
        /// </summary>
        public void Handle(TripAdvisorReviewsReceived message)
        {
            loggingService.LogInfo($"{nameof(TripAdvisorReviewsReceived)} event. TripAdvisorPropertyId: {message?.TripAdvisorPropertyId}; Count: {message?.Count}");

            if (message != null)
            {
                var hotel = DisplayedHotels.FirstOrDefault(h => h.Rating?.TripAdvisorId == message.TripAdvisorPropertyId);
                if (message.Count == 0)
                {
                    SetTipAdvisorEmptyReviews(hotel);
                }
            }
        }

        /// <summary>
        /// Writes zero rating and zero reviews only when both are still null. A row that already
        /// shows values is left as it is, and a null hotel or rating is ignored.
        /// </summary>
        private static void SetTipAdvisorEmptyReviews(HotelInfoDisplayModel hotel)
        {
            var ratingInfo = hotel?.Rating;
            if (ratingInfo != null && ratingInfo.TripAdvisorRating == null && ratingInfo.TripAdvisorReviews == null)
            {
                hotel.Rating.TripAdvisorRating = 0;
                hotel.Rating.TripAdvisorReviews = 0;
            }
        }

        /// <summary>
        /// Runs a map search. A resolved Location object goes straight to LoadHotelsByLocation. A
        /// bare location text is first turned into a terminal command and loaded like a terminal
        /// entry. Similar-names searches use their own request type so that loading end only resets
        /// the map state.
        /// </summary>
        public async Task Handle(HotelsSearchByLocationRequestedEvent message)
        {
            loggingService.LogInfo(nameof(HotelsSearchByLocationRequestedEvent));

            using (var operation = Tracker.StartOperation<IRequestTelemetryData>("Map hotels search"))
            {
                var requestType = !message.IsSimilarNamesSearch
                    ? LoadHotelsRequestType.Location
                    : LoadHotelsRequestType.SimilarNames;
                OnHotelsLoadingStart(requestType);
                try
                {
                    GetHotelsResult result;

                    if (message.Location != null)
                    {
                        var addressLine = message.Location.AddressLine;
                        RaiseTerminalCustomMessageEvent(addressLine);

                        result = await hotelDataService.LoadHotelsByLocation(message.Location, message.SearchType, message.IsSimilarNamesSearch);
                    }
                    else
                    {
                        if (message.LocationText != null)
                        {
                            var locationText = message.LocationText;
                            RaiseTerminalCustomMessageEvent(locationText);
                        }

                        var command = GetCommandByLocationText(message.LocationText);
                        result = await hotelDataService.LoadHotels(command, message.SearchType);

                        // The generated command is echoed to the terminal only when the current
                        // search has no consortium and no negotiated codes; null code lists count
                        // as empty.
                        if ((searchService.CurrentSearchParameters.ConsortiumCodes?.Count ?? 0) == 0 && (searchService.CurrentSearchParameters.NegotiatedCodes?.Count ?? 0) == 0)
                        {
                            loggingService.LogInfo(nameof(TerminalCommandFromMapSearchEvent) + " has been PublishOnUIThread");
                            eventAggregator.PublishOnUIThread(new TerminalCommandFromMapSearchEvent(command));
                        }
                    }

                    await ProcessHotelsLoadResult(result, operation);
                }
                finally
                {
                    OnHotelsLoadingEnd(requestType);
                }
            }
        }

        /// <summary>
        /// Reruns the search with a new set of rate access codes. It follows the standard load
        /// order with its own request type.
        /// </summary>
        public async Task Handle(HotelsSearchWithNewRateCodesRequestedEvent message)
        {
            loggingService.LogInfo(nameof(HotelsSearchWithNewRateCodesRequestedEvent));

            using (var operation = Tracker.StartOperation<IRequestTelemetryData>("Hotels search with new Rate Access codes"))
            {
                var requestType = LoadHotelsRequestType.NewRateAccessCodes;
                OnHotelsLoadingStart(requestType);
                try
                {
                    var result = await hotelDataService.LoadHotelForNewRateCodes(message.RateCodes);
                    await ProcessHotelsLoadResult(result, operation);
                }
                finally
                {
                    OnHotelsLoadingEnd(requestType);
                }
            }
        }

        /// <summary>
        /// Builds the terminal command text for a location-only map search from the current search
        /// parameters.
        /// </summary>
        private string GetCommandByLocationText(string locationText)
        {
            loggingService.LogInfo($"LocationText: {locationText}");

            ISearchParameters currentSearchParameters = searchService.CurrentSearchParameters;
            // Merges consortium and negotiated code strings without duplicates; null lists count
            // as empty. Consortium {A, B} and negotiated {B, C} give [A, B, C].
            var specifiedRateCodes =
                (currentSearchParameters.ConsortiumCodes ?? new List<IRateAccessCode>()).Select(el => el.Code).Union(
                    (currentSearchParameters.NegotiatedCodes ?? new List<IRateAccessCode>()).Select(el => el.Code)).Distinct().ToList();

            // Every provider except "1P" gets the CommandHoa form, which carries the merged codes
            // and the other codes. The "1P" form passes no rate codes at all.
            if (launchParametersService?.LaunchParameters?.GdsProvider != "1P")
            {
                return CommandHoa.FromBasicParameters(
                        currentSearchParameters.CheckinDate,
                        currentSearchParameters.CheckoutDate,
                        locationText,
                        currentSearchParameters.TerminalEntry,
                        currentSearchParameters.NumberOfAdults,
                        specifiedRateCodes,
                        (currentSearchParameters.OtherCodes ?? new List<IRateAccessCode>()).Select(c => c.Code).ToList()).CommandText;
            }

            return CommandHl1P.FromBasicParameters(
                    currentSearchParameters.CheckinDate,
                    currentSearchParameters.CheckoutDate,
                    locationText,
                    currentSearchParameters.NumberOfAdults,
                    currentSearchParameters.TerminalEntry).CommandText;
        }

        public void Handle(HotelUnselectedEvent message)
        {
            loggingService.LogInfo(nameof(HotelUnselectedEvent));
            SelectedHotel = null;
            IsHotelListVisible = true;
        }

        /// <summary>
        /// Only a host error whose OriginalException is of the exception type tested here clears
        /// the map, the list and the selection. Other host errors are only logged.
        /// </summary>
        public void Handle(HostErrorEvent message)
        {
            loggingService.LogInfo($"{nameof(HostErrorEvent)}. Exception: {message?.CompleteErrorMessage}", message?.OriginalException);
            if (message?.OriginalException is SmartpointClientException)
            {
                ClearSearchResultData(true, true, true);
            }
        }

        public void Handle(ClearHotelListEvent message)
        {
            ClearSearchResultData(true, true, true);
            // A null custom text keeps the current message, which ClearSearchResultData does not
            // reset.
            InformationalMessage = message.CustomInformationMessage ?? InformationalMessage;
        }

        public void Handle(SingleHotelFoundEvent evt)
        {
            loggingService.LogInfo(nameof(SingleHotelFoundEvent));
            SelectedHotel = DisplayedHotels.ElementAt(0);
            loggingService.LogInfo(nameof(SelectRateLineEvent) + "(1)" + " has been PublishOnUIThread");
            eventAggregator.PublishOnUIThread(new SelectRateLineEvent(1));
        }

        public void Handle(CloseShellEvent message)
        {
            loggingService.LogInfo(nameof(CloseShellEvent));
            CurrencyParameters.Reset();
        }

        /// <summary>
        /// A non-empty error message shows the not-allowed state. Otherwise the preferences popup
        /// opens for the reported preference type and search type.
        /// </summary>
        public void Handle(TravelscreenPreferencesUsageNotification tscNotification)
        {
            if (!string.IsNullOrEmpty(tscNotification.ErrorMessage))
            {
                TravelScreenPrefs.ShowNotAllowedState(tscNotification.ErrorMessage);
            }
            else
            {
                TravelScreenPrefs.ShowTravelScreenPreferencesPopup(tscNotification.UsedTravelScreenPreferenceType, tscNotification.SearchType);
            }
        }

        /// <summary>
        /// Flips the preference setting first, then reloads with the new value. The Terminal
        /// request type makes loading end reset the selection and the map address.
        /// </summary>
        public async void SwitchTravelScreenPreferences()
        {
            loggingService.LogInfo(nameof(SwitchTravelScreenPreferences));

            using (var operation = Tracker.StartOperation<IRequestTelemetryData>("Hotels search from TravelScreen Preferences popup"))
            {
                var requestType = LoadHotelsRequestType.Terminal;
                OnHotelsLoadingStart(requestType);
                try
                {
                    TravelScreenPrefs.SwitchTravelScreenPreferences();

                    var result = await hotelDataService.LoadHotelForTravelScreenPreferences(TravelScreenPrefs.UseTravelscreenPreferences);
                    await ProcessHotelsLoadResult(result, operation);
                }
                finally
                {
                    OnHotelsLoadingEnd(requestType);
                }
            }
        }

        /// <summary>
        /// Entry point for sorting by column header. It is ignored while a dropdown sort is in
        /// progress. It raises the dropdown flag so that the SelectedSortType change it causes does
        /// not start a second sort through SortBySelectionChanged.
        /// </summary>
        public void SetSorting(HotelSortType sortType)
        {
            loggingService.LogInfo();

            if (suppressSortingByColumnHeader) return;

            suppressSortingByDropdown = true;

            try
            {
                SetSortingInternal(sortType, SortMethod.ColumnHeader);
            }
            finally
            {
                suppressSortingByDropdown = false;
            }
        }

        /// <summary>
        /// Any filter change goes back to page one, since the old page number may no longer exist
        /// in the filtered list.
        /// </summary>
        public void SetFiltering()
        {
            loggingService.LogInfo();

            ReloadDisplayedHotels(true);
        }

        /// <summary>
        /// IsChainsFilter follows whether any chain is selected. The list is reloaded here only
        /// when that flag keeps its value, for example going from two selected chains to one. When
        /// the flag flips, no reload happens in this method.
        /// </summary>
        public void ChainSelectionChanged()
        {
            loggingService.LogInfo();
            var wasChainsFilter = HotelFilteringParameters.IsChainsFilter;
            HotelFilteringParameters.IsChainsFilter = HotelFilteringParameters.SelectedChains.Any();
            if (HotelFilteringParameters.IsChainsFilter == wasChainsFilter)
            {
                ReloadDisplayedHotels(true);
            }
        }

        /// <summary>
        /// Copies the toggle into the launch parameters, the search parameters and both
        /// retail-state snapshots. It then swaps the prices held by the data service to average or
        /// total and announces the new price type.
        /// </summary>
        public void ShowAverageRatesChanged()
        {
            var newDailyRatePriceType = ShowAverageRates ? DailyRatePriceType.Average : DailyRatePriceType.Total;

            launchParametersService.LaunchParameters.ShowAverageDailyRates = ShowAverageRates;
            searchService.CurrentSearchParameters.ShowAverageDailyRates = ShowAverageRates;
            hotelRetailStateService.CurrentState.ShowAverageRates = ShowAverageRates;
            hotelRetailStateService.InitialState.ShowAverageRates = ShowAverageRates;

            hotelDataService.SwapDailyRatePricesType(newDailyRatePriceType);

            eventAggregator.PublishOnUIThread(new ShowAverageRatesChangedEvent(newDailyRatePriceType));
        }

        /// <summary>
        /// Entry point for the sort dropdown. It is ignored while a column-header sort is in
        /// progress. It raises the column-header flag so that the button-state changes below do not
        /// re-enter SetSorting.
        /// </summary>
        public void SortBySelectionChanged()
        {
            loggingService.LogInfo();

            if (suppressSortingByDropdown)
            {
                return;
            }

            suppressSortingByColumnHeader = true;

            try
            {
                var sortByOption = HotelSortingParameters.SelectedSortType;

                // A rate type with no matching hotels cannot be chosen. The method returns without
                // sorting, and the finally block still clears the flag.
                if ((sortByOption == HotelSortType.NegotiatedRate && !IsSortByNegotiatedEnabled) ||
                    (sortByOption == HotelSortType.ConsortiumRate && !IsSortByConsortiumEnabled) ||
                    (sortByOption == HotelSortType.ExclusiveRate && !IsSortByExclusiveEnabled) ||
                    (sortByOption == HotelSortType.OtherRate && !IsSortByOtherEnabled))
                {
                    return;
                }

                // Rating sorts high to low; every other option sorts ascending. Choosing Rating
                // gives Descending, and choosing HotelName gives Ascending.
                var ascending = sortByOption == HotelSortType.Rating ? SortOrder.Descending : SortOrder.Ascending;

                HotelSortingParameters.SetSortingAndButtonStates(sortByOption, ascending);

                SetSortingInternal(sortByOption, SortMethod.DropDownList);
            }
            finally
            {
                suppressSortingByColumnHeader = false;
            }
        }

        /// <summary>
        /// View callback for a selection change. It is skipped while keepSelectedHotel is set. A
        /// null selection unselects the hotel in the data service; otherwise the hotel is selected
        /// by its line number.
        /// </summary>
        public async Task SelectHotel()
        {
            loggingService.LogInfo();

            if (keepSelectedHotel)
            {
                return;
            }

           if (SelectedHotel != null)
           {
                await hotelDataService.SelectHotel(SelectedHotel.LineNumber);
           }
           else
           {
                hotelDataService.UnselectHotel();
           }
        }

        /// <summary>
        /// Reloads rates in the newly selected currency. It returns at once while
        /// preventCurrencyChangedHandling is set. The Currency request type keeps the current
        /// filters and sorting in OnHotelsLoadingStart.
        /// </summary>
        public async Task CurrencyChanged()
        {
           loggingService.LogInfo();

            if (preventCurrencyChangedHandling)
            {
                return;
            }

            using (Tracker.StartOperation<IRequestTelemetryData>("Change currency"))
            {
                var newCurrency= CurrencyParameters.SelectedCurrency;
                 
                var requestType = LoadHotelsRequestType.Currency;
                OnHotelsLoadingStart(requestType);
                try
                {
                     loggingService.LogInfo(nameof(SetIsLoadingEvent) + " has been PublishOnUIThread");
                     // SetIsLoadingEvent(true) is published before the conversion and false after
                     // it. If ChangeCurrency throws, the false event is skipped, but the finally
                     // block still takes IsLoading from the data service.
                     eventAggregator.PublishOnUIThread(new SetIsLoadingEvent(true));

                     await hotelDataService.ChangeCurrency(newCurrency);
                     ReloadDisplayedHotels(resetPagination: false);

                     // The not-guaranteed warning appears only for a real conversion: neither code
                     // nor name is "Default", and the provider is not IsWorldspanProvider.
                     if (newCurrency.Code != "Default"
                         && newCurrency.Name != "Default"
                         && !IsWorldspanProvider)
                     {
                         loggingService.LogInfo(nameof(TerminalErrorMessageEvent) + " has been PublishOnUIThread: Hotel rates in converted currency are not guaranteed.");
                         eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent("Hotel rates in converted currency are not guaranteed."));
                     }

                     loggingService.LogInfo(nameof(SetIsLoadingEvent) + " has been PublishOnUIThread: false");
                     eventAggregator.PublishOnUIThread(new SetIsLoadingEvent(false));

                     loggingService.LogInfo(nameof(RatesUpdatedEvent) + " has been PublishOnUIThread");
                     eventAggregator.PublishOnUIThread(new RatesUpdatedEvent());
                }
                finally
                {
                   OnHotelsLoadingEnd(requestType);
                }
            }
         }

        /// <summary>
        /// Key filter for the page-number box. Return commits the typed page and reloads that page.
        /// </summary>
        public void HandlePageKeyDown(KeyEventArgs e)
        {
            loggingService.LogInfo(e.Key.ToString());

            if (e.Key == Key.Return)
            {
                PaginationParameters.UpdatePaginationByText();
                ReloadPaginatedHotels();
                return;
            }

            // Digits count only without modifiers. Shift+D1 types a symbol, not a digit, so it
            // falls through to the end and is swallowed.
            var noModifiers = Keyboard.Modifiers == ModifierKeys.None;

            // Only unmodified digit keys and editing or navigation keys reach the page box. Every
            // other key, such as letters or shortcuts, is swallowed. Return commits the typed page.
            if (e.Key == Key.Back || e.Key == Key.Delete || e.Key == Key.Tab ||
                e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down)
            {
                return;
            }

            if (e.Key >= Key.D0 && e.Key <= Key.D9 && noModifiers)
            {
                return;
            }

            if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9 && noModifiers)
            {
                return;
            }

            e.Handled = true;
        }

        /// <summary>
        /// When the box loses focus, the focus flag is cleared and page counts and button states
        /// are recalculated from the loaded and displayed totals.
        /// </summary>
        public void HandlePageLostFocus()
        {
            loggingService.LogInfo();

            IsPageTextBoxFocused = false;
            UpdatePagination();
        }

        /// <summary>
        /// The page is reloaded even when it is already the first one. The reload is posted to the
        /// UI thread because the grid navigation handler calls these methods from a background
        /// task.
        /// </summary>
        public void GoToHomePage()
        {
            loggingService.LogInfo();

            PaginationParameters.SetPageToFirst();

            dispatcherService.ExecuteOnUiThread(ReloadPaginatedHotels);
        }

        /// <summary>
        /// Does nothing when already on the last page; otherwise it jumps to PagesCount and reloads
        /// on the UI thread.
        /// </summary>
        public void GoToLastPage()
        {
            loggingService.LogInfo();

            if (PaginationParameters.CurrentPage == PaginationParameters.PagesCount)
            {
                return;
            }

            PaginationParameters.CurrentPage = PaginationParameters.PagesCount;

            dispatcherService.ExecuteOnUiThread(ReloadPaginatedHotels);
        }

        public void GoToNextPage()
        {
            loggingService.LogInfo();

            // On page 3 of 3 the next page would be 4, which is greater than PagesCount, so
            // nothing changes.
            var nextPageNumber = PaginationParameters.CurrentPage + 1;
            if (nextPageNumber > PaginationParameters.PagesCount)
            {
                return;
            }

            PaginationParameters.CurrentPage = nextPageNumber;

            dispatcherService.ExecuteOnUiThread(ReloadPaginatedHotels);
        }

        public void GoToPreviousPage()
        {
            loggingService.LogInfo();
            
            // Page 1 is the lower bound; pages are 1-based.
            if (PaginationParameters.CurrentPage == 1)
            {
                return;
            }

            PaginationParameters.CurrentPage--;

            dispatcherService.ExecuteOnUiThread(ReloadPaginatedHotels);
        }

        /// <summary>
        /// Opens the search form. The IsWorldspanProvider case notifies the message bus of a new
        /// search; any other provider brings the main window to the front instead.
        /// </summary>
        public void OpenSearchForm()
        {
            loggingService.LogInfo();

            loggingService.LogInfo(nameof(OpenSearchFormEvent) + " has been PublishOnUIThread");
            eventAggregator.PublishOnUIThread(new OpenSearchFormEvent());

            if (IsWorldspanProvider)
            {
                messageBusListenerService.NewSearchNotify();
            }
            else
            {
                ExecuteAfterSearchWindowClosed();
            }
        }

        public void OpenTripQuotes()
        {
            loggingService.LogInfo();

            loggingService.LogInfo(nameof(OpenTripQuotesEvent) + " has been PublishOnUIThread");
            eventAggregator.PublishOnUIThread(new OpenTripQuotesEvent());
        }

        public void OpenRoomsAndMoreWindow()
        {
            loggingService.LogInfo();

            loggingService.LogInfo(nameof(RoomsAndMoreWindowOpenEvent) + " has been PublishOnUIThread");
            eventAggregator.PublishOnUIThread(new RoomsAndMoreWindowOpenEvent());
        }

        /// <summary>
        /// Takes the header text from the data service. showOnlyDates is passed on unchanged
        /// together with a fixed true second flag.
        /// </summary>
        public void UpdateHeaderText(bool showOnlyDates)
        {
            loggingService.LogInfo($"{nameof(RoomsAndMoreWindowOpenEvent)}: {showOnlyDates}");
            HeaderText = hotelDataService.GetSearchHeaderText(showOnlyDates, true);
        }

        /// <summary>
        /// Handles a grid row click. The order matters: a pending best-rate click swallows the
        /// whole click and returns before the analytics counter and click tracking are updated. A
        /// pending rating-tooltip click skips only the selection part.
        /// </summary>
        public async Task OnHotelGridItemClick(HotelInfoDisplayModel selectedItem)
        {
            loggingService.LogInfo();

            if (isBestRateClick)
            {
                loggingService.LogInfo("Best rate click");
                isBestRateClick = false;
                return;
            }

            if (!IsRatingControlClicked && selectedItem != null)
            {
                loggingService.LogInfo($"Selected hotel: {selectedItem.HotelIdentifier}");

                // The data service is told about the selection only when the binding has already
                // made the clicked row the SelectedHotel; SelectHotel still honours
                // keepSelectedHotel.
                if(SelectedHotel == selectedItem)
                {
                    await SelectHotel();
                }

                if (SelectedHotel == null)
                {
                    hotelDataService.UnselectHotel();
                }
            }

            // A click on a different row than last time, or a first click, counts once toward the
            // list-selection analytics; repeated clicks on the same row do not.
            if (selectedGridByClickHotel != selectedItem)
            {
                AnalyticHelper.Analytic.HotelsFromListSelected++;
            }

            IsRatingControlClicked = false;
            selectedGridByClickHotel = selectedItem;
        }

        public void OnRatingTooltipClick()
        {
            loggingService.LogInfo();

            IsRatingControlClicked = true;
        }

        /// <summary>
        /// Applies the toggle's state to the text filter and reloads from page one. It then sets
        /// the highlight text on every displayed row: the search text when the toggle is on, an
        /// empty string when it is off.
        /// </summary>
        public void ToggleSearchTextFiltering()
        {
            loggingService.LogInfo($"IsSearchTextFilter: {isTextSearchBtnPressed}");
            HotelFilteringParameters.IsSearchTextFilter = IsTextSearchBtnPressed;
            SetFiltering();

            var searchText = IsTextSearchBtnPressed ? HotelFilteringParameters.SearchText : string.Empty;
            foreach (var hotel in DisplayedHotels)
            {
                hotel.SearchedText = searchText;
            }
        }

        /// <summary>
        /// Each keystroke pushes the timer back by the debounce delay. Typing "abc" quickly leads
        /// to one filter run, 300 ms after the "c".
        /// </summary>
        public void SearchTextChanged()
        {
            loggingService.LogInfo();

            scheduler.ScheduleNextCallback(FilterCallbackName, TimeSpan.FromMilliseconds(SearchKeystrokeTimeoutMilliseconds));
        }

        /// <summary>
        /// Clears only the filter parameters; it does not reload the list itself.
        /// </summary>
        public void ClearNameSearch()
        {
            loggingService.LogInfo();

            HotelFilteringParameters.IsSearchTextFilter = false;
            HotelFilteringParameters.SearchText = string.Empty;
        }

        /// <summary>
        /// Always resets the selected currency, header, Load More button and warning, and page
        /// count, and clears the pending best-rate click. The caller chooses whether the selection,
        /// the list and the map form are cleared too.
        /// </summary>
        public void ClearSearchResultData(bool resetMap, bool resetHotelsList, bool resetSelectedHotel)
        {
            loggingService.LogInfo();

            if (resetSelectedHotel)
            {
                SelectedHotel = null;
            }

            isBestRateClick = false;

            CurrencyParameters.Reset();
            HeaderText = string.Empty;
            IsLoadMoreButtonVisible = false;
            LoadMoreWarning = string.Empty;
            PaginationParameters.ResetPagesCount();

            if (resetHotelsList)
            {
                DisplayedHotels.Clear();
            }

            if (resetMap)
            {
                MapSearchViewModel.ClearMapForm();
            }
        }

        /// <summary>
        /// Ignored while loading. For the IsWorldspanProvider case it turns on the filter for rates
        /// above the maximum. Pagination goes back to page one only when some displayed hotel is
        /// overrated. Rates are then shown and the list reloaded.
        /// </summary>
        public void ReorderHotels()
        {
            loggingService.LogInfo();

            if (IsLoading)
            {
                return;
            }

            var filterByThreshold = false;
            if (IsWorldspanProvider)
            {
                filterByThreshold = DisplayedHotels.Any(h => h.IsOverrated);
                HotelFilteringParameters.FilterByRatesAboveMax = true;
            }

            HotelsShowRates();
            ReloadDisplayedHotels(filterByThreshold);
        }

        /// <summary>
        /// Sets the flag before publishing, so that the grid click caused by the same mouse action
        /// is swallowed in OnHotelGridItemClick.
        /// </summary>
        public void OnRateValueClicked(RateInfo sender, EventArgs e)
        {
            loggingService.LogInfo();

            isBestRateClick = true;

            loggingService.LogInfo(nameof(RateValueClickedEvent) + " has been PublishOnUIThreadAsync");
            eventAggregator.PublishOnUIThreadAsync(new RateValueClickedEvent(sender));
        }

        public void OpenRateCodesSelectionWindow()
        {
            loggingService.LogInfo();

            loggingService.LogInfo(nameof(RateCodesSelectionWindowOpenEvent) + " has been PublishOnUIThreadAsync");
            eventAggregator.PublishOnUIThreadAsync(new RateCodesSelectionWindowOpenEvent());
        }

        public void CloseRateCodesWarningMessage()
        {
            loggingService.LogInfo();

            IsRateCodesWarningMessageVisible = false;
        }

        #endregion

        #region Private Methods.

        /// <summary>
        /// Applies a sort from either entry point, reloads from page one and records a tracking
        /// event with the sort type, the order and the entry point used.
        /// </summary>
        private void SetSortingInternal(HotelSortType hotelSortType, SortMethod sortMethod)
        {
            loggingService.LogInfo($"{nameof(HotelSortType)}: {hotelSortType}");

            var hotelSorting = HotelSortingParameters;
            // Set to false and then back to true around the reload. The setter ignores equal
            // values, so this pair raises a change on every sort and the view scrolls back to the
            // top each time.
            ResetHotelsListScroll = false;
            hotelSorting.SetSorting(hotelSortType);
            hotelSorting.UpdateButtonStates(hotelSortType);
            ReloadDisplayedHotels(true);
            ResetHotelsListScroll = true;

            statisticTrackingService.TrackEvent(new HotelListSortedEventTracking(
                hotelSorting.SelectedSortType.ToDescriptionString(),
                hotelSorting.SelectedSortOrder.ToString(),
                sortMethod.ToString())
            {
                SearchParameters = searchService.CurrentSearchParameters
            });
        }

        /// <summary>
        /// Prepares every load. The chosen distance unit is written into the search parameters,
        /// progress and loading text are reset, and the request type is stored for later messages.
        /// </summary>
        private void OnHotelsLoadingStart(LoadHotelsRequestType hotelsRequestType)
        {
            loggingService.LogInfo($"{nameof(hotelsRequestType)}: {hotelsRequestType}");

            if (searchService?.CurrentSearchParameters?.DistanceParameters != null)
            {
                searchService.CurrentSearchParameters.DistanceParameters.UseKilometers =
                    SelectedDistanceUnit == DistanceUnitsConstants.Kilometers;
            }

            hotelDataService.ClearSearchProgress();
            UpdateHotelLoadingText();

            IsLoading = true;
            currentLoadHotelsRequestType = hotelsRequestType;

            // Load More hides its button during the request. ScrollToNew is cleared so that
            // OnHotelsLoadingEnd can set it again and raise a change.
            if (hotelsRequestType == LoadHotelsRequestType.More)
            {
                IsLoadMoreButtonVisible = false;
                ScrollToNew = false;
            }

            // All request types except a currency change discard text search, filters and sort
            // button states, and disable both page buttons until the new result has been paged.
            if (hotelsRequestType != LoadHotelsRequestType.Currency)
            {
                ResetFilteringAndSorting();
                PaginationParameters.CanGoToPreviousPage = false;
                PaginationParameters.CanGoToNextPage = false;
            }
        }

        /// <summary>
        /// Applies a finished load to the grid. A completed result refreshes everything, a canceled
        /// one only announces the cancellation, and a failed one clears the grid. The grid-state
        /// event at the end is published for completed and failed loads only.
        /// </summary>
        private async Task ProcessHotelsLoadResult(GetHotelsResult result, IOperationContext<IRequestTelemetryData> operationContext = null)
        {
            loggingService.LogInfo();

            HotelGridStateChangedEvent hotelGridStateChangedEvent;

            if (result.Completed)
            {
                // Distance units are taken from the search parameters first, so the first reload
                // already shows distances in the right unit.
                await CheckUseKilometers();

                SetInitialSorting();
                ReloadDisplayedHotels(true, true);

                UpdateChains();
                UpdateCurrencies();
                UpdateRateCodesWarningMessage();

                // With exactly one loaded hotel the telemetry operation is stopped here, before
                // the single-hotel selection starts. The selection is triggered through
                // SingleHotelFoundEvent.
                if (SingleHotelFound)
                {
                    if (operationContext != null)
                    {
                        Tracker.StopOperation(operationContext);
                    }

                    loggingService.LogInfo(nameof(SingleHotelFoundEvent) + " has been PublishOnUIThread");
                    eventAggregator.PublishOnUIThread(new SingleHotelFoundEvent());
                }

                // Average nightly rates make sense only for stays of more than one night. A
                // 1-night stay, or missing parameters (a null comparison is false), disables the
                // option and turns it off.
                CanShowAverageRates = searchService?.CurrentSearchParameters?.NumberOfNights > 1;
                if (!CanShowAverageRates)
                {
                    ShowAverageRates = false;
                }
            }
            else
            {
                // A canceled search returns before the grid-state event; the grid keeps what it
                // showed.
                if (result.Canceled)
                {
                    loggingService.LogInfo(nameof(HotelsSearchCanceledEvent) + " has been PublishOnUIThread");
                    eventAggregator.PublishOnUIThread(new HotelsSearchCanceledEvent());
                    return;
                }
                ReloadDisplayedHotels(true);

                // After a failure the rate-code warning is refreshed only for Quote searches,
                // where the codes tried are still listed.
                if (hotelDataService.CurrentSearchType == SearchTypes.Quote)
                {
                    UpdateRateCodesWarningMessage();
                }

                ShowAverageRates = false;
                CanShowAverageRates = false;
            }

            hotelGridStateChangedEvent = new HotelGridStateChangedEvent(
                PaginationParameters.CanGoToNextPage,
                PaginationParameters.CanGoToPreviousPage,
                DisplayedHotels.Count,
                GridStateChangeSourceType.HotelListUpdate);

            loggingService.LogInfo(nameof(HotelGridStateChangedEvent) + " has been PublishOnUIThread", hotelGridStateChangedEvent);
            eventAggregator.PublishOnUIThread(hotelGridStateChangedEvent);
        }

        /// <summary>
        /// Runs in the finally block of every load. Only the request types with a case here touch
        /// the map or the selection; the others skip the switch. Every request type publishes the
        /// completion event and refreshes the header and the sort entries.
        /// </summary>
        private void OnHotelsLoadingEnd(LoadHotelsRequestType hotelsRequestType)
        {
            loggingService.LogInfo($"{nameof(hotelsRequestType)}: {hotelsRequestType}");

            switch (hotelsRequestType)
            {
                case LoadHotelsRequestType.Initial:
                        MapSearchViewModel.UpdateCurrentAddress();
                        break;
                case LoadHotelsRequestType.Nearby:
                case LoadHotelsRequestType.Location:
                        ResetHotelSelectionAfterSearch();
                        MapSearchViewModel.ResetStates();
                        break;
                case LoadHotelsRequestType.SimilarNames:
                        MapSearchViewModel.ResetStates();
                        break;
                case LoadHotelsRequestType.Terminal:
                        ResetHotelSelectionAfterSearch();
                        MapSearchViewModel.UpdateCurrentAddress();
                        break;
            }

            loggingService.LogInfo(nameof(HotelLoadingCompletedEvent) + " has been PublishOnUIThread");
            eventAggregator.PublishOnUIThread(new HotelLoadingCompletedEvent(hotelsRequestType));

            // Takes the flag from the data service rather than setting false, so it stays true
            // while another load is still running there.
            IsLoading = hotelDataService.IsLoading;
            // True only after Load More. The grid then scrolls to the appended hotels; any other
            // request clears it.
            ScrollToNew = hotelsRequestType == LoadHotelsRequestType.More;
            UpdateHeaderText(false);
            UpdateSortByItems();
        }

        /// <summary>
        /// Uses the unit stored in the search parameters; missing parameters mean miles. The map is
        /// updated before the data service's unit.
        /// </summary>
        private async Task CheckUseKilometers()
        {
            loggingService.LogInfo();

            var useKilometers = searchService?.CurrentSearchParameters?.DistanceParameters?.UseKilometers ?? false;
            SelectedDistanceUnit = useKilometers ? DistanceUnitsConstants.Kilometers : DistanceUnitsConstants.Miles;
            await MapSearchViewModel.UpdateDistanceUnits(useKilometers);
            hotelDataService.UseKilometers = useKilometers;
        }

        /// <summary>
        /// Resets the sort to the original order after a load. Both suppress flags are raised, so
        /// neither sort handler reacts to the assignment. With no hotels loaded nothing changes.
        /// </summary>
        private void SetInitialSorting()
        {
            loggingService.LogInfo();

            if (hotelDataService.LoadedHotelsCount <= 0)
            {
                return;
            }

            suppressSortingByColumnHeader = suppressSortingByDropdown = true;
            try
            {
                HotelSortingParameters.SelectedSortType = HotelSortType.Original;
            }
            finally
            {
                suppressSortingByColumnHeader = suppressSortingByDropdown = false;
            }
        }

        /// <summary>
        /// Asks the data service for the current page after filtering and sorting. scrollPageToNew
        /// is passed on unchanged.
        /// </summary>
        private void ReloadDisplayedHotels(bool resetPagination, bool scrollPageToNew = false)
        {
            loggingService.LogInfo($"{nameof(resetPagination)}: {resetPagination}");

            if (resetPagination)
            {
                PaginationParameters.SetPageToFirst();
            }

            var hotelsForDisplay = hotelDataService.GetHotelsWithFilteringAndSorting(HotelFilteringParameters, HotelSortingParameters, PaginationParameters, scrollPageToNew).ToList();

            // An empty page resets the sort buttons and returns to the previous sort; otherwise
            // the buttons follow the selected sort type.
            if (hotelsForDisplay.Count == 0)
            {
                HotelSortingParameters.ResetButtonStates();
                HotelSortingParameters.SetPreviousSort();
            }
            else
            {
                HotelSortingParameters.UpdateButtonStates(HotelSortingParameters.SelectedSortType);
            }

            UpdateDisplayedHotels(hotelsForDisplay);
        }

        /// <summary>
        /// Loads another page of the existing result without filtering or sorting again. IsLoading
        /// is set to true and back to false, so the rate-type sort options are refreshed through
        /// the setter's notifications.
        /// </summary>
        private void ReloadPaginatedHotels()
        {
            loggingService.LogInfo();

            IsLoading = true;

            var paginatedHotels = hotelDataService.GetPaginatedHotels(PaginationParameters);
            UpdateDisplayedHotels(paginatedHotels.ToList());

            IsLoading = false;
        }

        /// <summary>
        /// Replaces the grid contents and keeps the selection. The selected hotel is matched by
        /// HotelIdentifier, because the refreshed page may hold new model objects. When it is not
        /// on the new page, SelectedHotel is not touched here.
        /// </summary>
        private void UpdateDisplayedHotels(IList<HotelInfoDisplayModel> hotelModels)
        {
            loggingService.LogInfo();

            var selectedHotelIdentifier = SelectedHotel?.HotelIdentifier;
            var selectedDisplayModel = selectedHotelIdentifier != null ? hotelModels.FirstOrDefault(h => h.HotelIdentifier.Equals(selectedHotelIdentifier)) : null;
            if (selectedDisplayModel != null)
            {
                // The flag keeps the view from sending a new selection to the data service while
                // the list is rebuilt and the matching model is reassigned.
                keepSelectedHotel = true;
            }

            DisplayedHotels.Clear();
            foreach (var hotelModel in hotelModels)
            {
                DisplayedHotels.Add(hotelModel);
            }

            if (selectedDisplayModel != null)
            {
                SelectedHotel = selectedDisplayModel;
                SelectedHotel.HasLoadingRates = false;
                keepSelectedHotel = false;
            }

            // After every list change the map is re-centred on the current address parameters,
            // then the empty-list message and the pagination are refreshed.
            var currentAddressParameters = hotelDataService.CurrentAddressParameters;
            MapSearchViewModel.UpdateSearchCenterCoordinates(currentAddressParameters);

            UpdateInfoMessage();
            UpdatePagination();
        }

        /// <summary>
        /// Shows which rate access codes the results are based on. The banner appears for Quote
        /// searches, or when several code chunks were applied and at least one code returned
        /// hotels; otherwise it is hidden.
        /// </summary>
        private void UpdateRateCodesWarningMessage()
        {
            loggingService.LogInfo();

            var usedRateCodes = new List<string>();
            if (hotelDataService.RateCodesWithHotelsUsedForCurrentSearch != null)
            {
                usedRateCodes.AddRange(hotelDataService.RateCodesWithHotelsUsedForCurrentSearch);
            }

            if (hotelDataService.RateCodesWithoutHotelsUsedForCurrentSearch != null)
            {
                usedRateCodes.AddRange(hotelDataService.RateCodesWithoutHotelsUsedForCurrentSearch);
            }

            var hasHotelsForRequestedRateCodes = hotelDataService.RateCodesWithHotelsUsedForCurrentSearch?.Any() ?? false;

            var multipleRateCodesAppled = hotelDataService.RateCodeChunksAppliedForCurrentSearch?.Any() ?? false;
            var isAutomaticMapSearch = hotelDataService.CurrentSearchType == SearchTypes.Quote;
            var shouldShowWarning = isAutomaticMapSearch || (multipleRateCodesAppled && hasHotelsForRequestedRateCodes);

            if (!shouldShowWarning)
            {
                CloseRateCodesWarningMessage();
                return;
            }
            
            // For Quote searches all codes tried are listed; otherwise only those that returned
            // hotels. With codes {A} that returned hotels and {B} that did not, a Quote search
            // shows "based on A B" and any other search shows "based on A".
            var appliedRateCodes = isAutomaticMapSearch
                ? TextHelper.Join(usedRateCodes, " ")
                : TextHelper.Join(hotelDataService.RateCodesWithHotelsUsedForCurrentSearch, " ");

            // With no codes to list, the fixed no-codes text replaces the formatted one.
            RateCodesWarningMessage = string.IsNullOrEmpty(appliedRateCodes)
                ? NoRateAccessCodesWarningMessage
                : string.Format(UsedRateAccessCodesWarningMessageFormat, appliedRateCodes);

            IsRateCodesWarningMessageVisible = true;
        }

        /// <summary>
        /// Picks the text shown for an empty grid. A non-empty grid clears it. A grid emptied by
        /// filters also clears it, because UpdateLoadMore supplies the filter text.
        /// </summary>
        private void UpdateInfoMessage()
        {
            loggingService.LogInfo();

            if (DisplayedHotels.Any() ||
                (!DisplayedHotels.Any() && HotelFilteringParameters.IsAnyFilterApplied()))
            {
                InformationalMessage = string.Empty;
                return;
            }

            // Errors come first: a rate-loading failure gets its own text, and any other error
            // gets the generic no-hotels text.
            if (hotelDataService.SearchFinishedWithError)
            {
                switch (hotelDataService.SearchExceptionType)
                {
                    case SearchExceptionType.RatesLoadingException:
                        InformationalMessage = RatesLoadingWasFinishedWithError;
                        break;
                    default:
                        InformationalMessage = NoHotelsMessage;
                        break;
                }

                return;
            }

            var currentAddressParameters = hotelDataService.CurrentAddressParameters;
            // Asks for a map location when the search was a similar-names search, or when
            // IsAddressDefined disagrees with whether ReferencePoint has text. For example, a
            // defined address with a blank reference point gives this message.
            if ((currentAddressParameters != null) && 
                (currentAddressParameters.IsSimilarNamesSearch || 
                    (currentAddressParameters.IsAddressDefined != !string.IsNullOrWhiteSpace(currentAddressParameters.ReferencePoint))))
            {
                InformationalMessage = LocationNotFoundMessage;
                return;
            }

            InformationalMessage = (currentLoadHotelsRequestType == LoadHotelsRequestType.Nearby)
                ? NoHotelsFoundTryMapSearchMessage
                : NoHotelsMessage;
        }

        /// <summary>
        /// Recalculates page counts and button states from the loaded and displayed totals. The
        /// grid-state event is published only when that changes something, which is checked against
        /// a clone taken beforehand. The Load More state is refreshed every time.
        /// </summary>
        private void UpdatePagination()
        {
            loggingService.LogInfo();

            var originalPaginationParameters = PaginationParameters.Clone();

            PaginationParameters.UpdatePagesCount(hotelDataService.LoadedHotelsCount, hotelDataService.DisplayedHotelsCount);

            if (!PaginationParameters.Equals(originalPaginationParameters))
            {
                var hotelGridStateChangedEvent = new HotelGridStateChangedEvent(
                    PaginationParameters.CanGoToNextPage,
                    PaginationParameters.CanGoToPreviousPage,
                    DisplayedHotels.Count,
                    GridStateChangeSourceType.PaginationChanged);

                loggingService.LogInfo(nameof(HotelGridStateChangedEvent) + " has been PublishOnUIThread", hotelGridStateChangedEvent);
                eventAggregator.PublishOnUIThread(hotelGridStateChangedEvent);
            }

            UpdateLoadMore();
        }

        private void UpdateChains()
        {
            loggingService.LogInfo();

            // Replaces the chain collection rather than editing it, so the filter list is rebuilt
            // from the new result.
            var availableChains = hotelDataService.GetChains();
            HotelFilteringParameters.Chains = new ObservableCollection<Chain>(availableChains);
        }

        /// <summary>
        /// Rebuilds the currency list from the data service and selects the current one by code; no
        /// match gives a null selection. The flag keeps CurrencyChanged from starting a reload
        /// during the rebuild.
        /// </summary>
        private void UpdateCurrencies()
        {
            loggingService.LogInfo();

            preventCurrencyChangedHandling = true;

            CurrencyParameters.AllCurrencies.Clear();
            foreach (var currency in hotelDataService.GetAllCurrencies())
            {
                CurrencyParameters.AllCurrencies.Add(currency);
            }

            CurrencyParameters.SelectedCurrency = CurrencyParameters.AllCurrencies.FirstOrDefault(x => x.Code == hotelDataService.CurrentCurrency);
            // The conversion warning is published when the data service's currency is anything but
            // "Default", unless the provider is IsWorldspanProvider.
            if (hotelDataService.CurrentCurrency != "Default" && !IsWorldspanProvider)
            {
                loggingService.LogInfo(nameof(TerminalErrorMessageEvent) + " has been PublishOnUIThread: Hotel rates in converted currency are not guaranteed");
                eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent("Hotel rates in converted currency are not guaranteed."));
            }

            preventCurrencyChangedHandling = false;
        }

        /// <summary>
        /// The Load More button appears only when more hotels can be loaded and the user is on the
        /// last page. The warning is the first match in a fixed order of checks below, and the
        /// order matters because several conditions can hold at once.
        /// </summary>
        private void UpdateLoadMore()
        {
            loggingService.LogInfo();

            IsLoadMoreButtonVisible = hotelDataService.CanLoadMore && !PaginationParameters.CanGoToNextPage;

            if (HideLoadMoreWarning())
            {
                LoadMoreWarning = string.Empty;
            }
            else if (ShowNoHotelsMatchFiltersPressLoadMoreMessage())
            {
                LoadMoreWarning = NoHotelMatchFiltersPressLoadMoreMessage;
            }
            else if (ShowNoHotelsMatchFiltersMofiryFiltersMessage())
            {
                LoadMoreWarning = NoHotelMatchFiltersModifyFiltersMessage;
            }
            else if (ShowPressLoadMoreMessage())
            {
                LoadMoreWarning = PressLoadMoreMessage;
            }
            else if (ShowModifyFiltersMessage())
            {
                LoadMoreWarning = ModifyFiltersMessage;
            }
            else if (ShowNoHotelsFoundMessage())
            {
                LoadMoreWarning = NoHotelsFoundMessage;
            }
            else
            {
                LoadMoreWarning = string.Empty;
            }
        }

        private bool HideLoadMoreWarning()
        {
            loggingService.LogInfo();

            // No warning when nothing is loaded or displayed and no filter is applied; the
            // empty-grid message covers that case.
            return (hotelDataService.LoadedHotelsCount == 0 || hotelDataService.DisplayedHotelsCount == 0) &&
                        !HotelFilteringParameters.IsAnyFilterApplied();
        }

        private bool ShowNoHotelsMatchFiltersPressLoadMoreMessage()
        {
            loggingService.LogInfo();

            // The page is empty because of filters, and more hotels can still be loaded.
            return !DisplayedHotels.Any() && HotelFilteringParameters.IsAnyFilterApplied() &&
                        hotelDataService.CanLoadMore;
        }

        private bool ShowNoHotelsMatchFiltersMofiryFiltersMessage()
        {
            loggingService.LogInfo();

            // The page is empty because of filters, and nothing more can be loaded.
            return !DisplayedHotels.Any() && HotelFilteringParameters.IsAnyFilterApplied() &&
                        !hotelDataService.CanLoadMore;
        }

        private bool ShowPressLoadMoreMessage()
        {
            loggingService.LogInfo();

            // On the last page with filters applied, new hotels arrived and more can still be
            // loaded, yet no displayed row is new: the filters hid everything the last load added.
            return 
                !PaginationParameters.CanGoToNextPage
                && hotelDataService.CanLoadMore
                && HotelFilteringParameters.IsAnyFilterApplied()
                && hotelDataService.HasNewHotels
                && DisplayedHotels.All(x => !x.IsNew);
        }

        private bool ShowModifyFiltersMessage()
        {
            loggingService.LogInfo();

            // Like the previous check, but nothing more can be loaded, so the only option is
            // changing the filters. Unlike that check, it does not look at whether displayed rows
            // are new.
            return
                !PaginationParameters.CanGoToNextPage
                && !hotelDataService.CanLoadMore
                && HotelFilteringParameters.IsAnyFilterApplied()
                && hotelDataService.HasNewHotels;
        }

        private bool ShowNoHotelsFoundMessage()
        {
            loggingService.LogInfo();

            // Applies only after a Load More that brought no new hotels, on the last page, with
            // nothing more to load.
            return !hotelDataService.CanLoadMore
                        && !PaginationParameters.CanGoToNextPage
                        && !hotelDataService.HasNewHotels
                        && currentLoadHotelsRequestType == LoadHotelsRequestType.More;
        }

        /// <summary>
        /// Three stages: "Loading hotels..." before any hotel is found, a percentage once one is
        /// known, and "Loading rates..." while the percentage is still 0.
        /// </summary>
        private void UpdateHotelLoadingText()
        {
            loggingService.LogInfo();

            if (!hotelDataService.HotelsFound)
            {
                HotelsLoadingText = "Loading hotels...";
                return;
            }

            var percentage = hotelDataService.HotelsLoadedPercentage;
            HotelsLoadingText = percentage > 0 ? $"Loading {percentage}%" : "Loading rates...";
        }

        private void ExecuteAfterSearchWindowClosed()
        {
            loggingService.LogInfo();

            loggingService.LogInfo(nameof(TmcGuiBringToFrontEvent) + " has been PublishOnUIThread");
            eventAggregator.PublishOnUIThread(new TmcGuiBringToFrontEvent());
        }

        /// <summary>
        /// The debounced filter step, run on the UI thread through the dispatcher. The text filter
        /// is active whenever the text has non-whitespace characters. The filter is applied only if
        /// the toggle was already on. The toggle then follows the text: on when text is present,
        /// off when it is empty.
        /// </summary>
        private void UpdateHotelsOnTextChanged()
        {
            loggingService.LogInfo();

            dispatcherService.Invoke(() =>
            {
                HotelFilteringParameters.IsSearchTextFilter = !string.IsNullOrWhiteSpace(HotelFilteringParameters.SearchText);

                // For example, with the toggle off and "ab" typed, no reload happens here and the
                // toggle is switched on. With the toggle on and the text cleared, the filter flag
                // becomes false, no reload happens, and the toggle is switched off.
                if (IsTextSearchBtnPressed && HotelFilteringParameters.IsSearchTextFilter)
                {
                    SetFiltering();
                }

                if (HotelFilteringParameters.IsSearchTextFilter)
                {
                    IsTextSearchBtnPressed = true;
                }
                else if(IsTextSearchBtnPressed && !HotelFilteringParameters.IsSearchTextFilter)
                {
                    IsTextSearchBtnPressed = false;
                }
            });
        }

        /// <summary>
        /// Used before non-currency loads. It clears text search, the info message and filters, but
        /// resets only the sort button states; the sort type itself is set later by
        /// SetInitialSorting.
        /// </summary>
        private void ResetFilteringAndSorting()
        {
            loggingService.LogInfo();

            IsTextSearchBtnPressed = false;
            InformationalMessage = string.Empty;
            HotelFilteringParameters.Reset();
            HotelSortingParameters.ResetButtonStates();
        }

        private void HotelsShowRates()
        {
            loggingService.LogInfo();

            if (hotelDataService == null)
            {
                return;
            }
            hotelDataService.HotelsShowRates();
        }

        /// <summary>
        /// After a terminal, nearby or location search, the previous selection is dropped unless
        /// exactly one hotel was loaded; that hotel is handled by the single-hotel path.
        /// </summary>
        private void ResetHotelSelectionAfterSearch()
        {
            if (!SingleHotelFound)
            {
                SelectedHotel = null;
            }
        }

        /// <summary>
        /// The list is created once. Every later call only refreshes the four rate-type entries
        /// from the current hotels, so First always finds them.
        /// </summary>
        private void UpdateSortByItems()
        {
            if (SortByItems == null)
            {
                SortByItems = new List<SortByComboBoxItem>
                {
                    new SortByComboBoxItem("Preferred", HotelSortType.Original),
                    new SortByComboBoxItem("Hotel Name (A-Z)", HotelSortType.HotelName),
                    new SortByComboBoxItem("Rating (High to Low)", HotelSortType.Rating),
                    new SortByComboBoxItem("Distance", HotelSortType.Distance) { WithBorder = false },
                    new SortByComboBoxItem{Text = "RATE TYPE", IsSeparator = true},
                    new SortByComboBoxItem("Corporate Negotiated Rates", HotelSortType.NegotiatedRate),
                    new SortByComboBoxItem("Consortium Rates", HotelSortType.ConsortiumRate),
                    new SortByComboBoxItem("Fenvato Exclusive Rates", HotelSortType.ExclusiveRate),
                    new SortByComboBoxItem("Other Rates", HotelSortType.OtherRate) { IsEnabled = false },
                    new SortByComboBoxItem("All Rate Types", HotelSortType.AllRates) { WithBorder = false }
                };
            }
            SortByItems.First(i => i.SortType == HotelSortType.ConsortiumRate).IsEnabled = IsSortByConsortiumEnabled;
            SortByItems.First(i => i.SortType == HotelSortType.OtherRate).IsEnabled = IsSortByOtherEnabled;
            SortByItems.First(i => i.SortType == HotelSortType.NegotiatedRate).IsEnabled = IsSortByNegotiatedEnabled;
            SortByItems.First(i => i.SortType == HotelSortType.ExclusiveRate).IsEnabled = IsSortByExclusiveEnabled;
        }

        /// <summary>
        /// Echoes a location to the terminal with the map-search prefix, with commas removed. "Main
        /// St, Springfield" becomes "MAP SEARCH: Main St Springfield". Null or empty text sends
        /// nothing.
        /// </summary>
        private void RaiseTerminalCustomMessageEvent(string hotelAddress)
        {
            if (string.IsNullOrEmpty(hotelAddress))
            {
                return;
            }

            hotelAddress = hotelAddress.Replace(",", string.Empty);
            eventAggregator.PublishOnUIThread(new TerminalCustomMessageEvent(
                TerminalMapSearchPrefix + hotelAddress,
                TagType.None,
                TerminalCustomActionType.None));
        }

        #endregion
    }
}
