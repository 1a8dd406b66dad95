using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using Fenvato.Controls.Common;
using Fenvato.Controls.Enums;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Events.ViewModelEvents.ShellStateEvents;
using Fenvato.Controls.Helpers;
using Fenvato.Controls.Models;
using Fenvato.Controls.Models.Interfaces;
using Fenvato.Controls.Models.Rates;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Services.ApplicationDispatcher;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Controls.Services.Data.RateData.Interfaces;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.DataServices.Helper;
using Fenvato.Tracking.Interfaces;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.Controls.ViewModels
{
    /// <summary>
    ///     Represents rates view-model.
    /// </summary>
    public class RatesViewModel : Screen,
                                  IHandleWithTask<HotelSelectedEvent>,
                                  IHandle<HotelUnselectedEvent>,
                                  IHandleWithTask<RatesUpdatedEvent>,
                                  IHandle<RateUpdatedEvent>,
                                  IHandle<HotelsSearchStartedEvent>,
                                  IHandle<SelectRateLineEvent>,
                                  IHandle<SetIsLoadingEvent>,
                                  IHandleWithTask<RateValueClickedEvent>,
                                  IHandle<TerminalCustomActionEvent>,
                                  IHandle<ShowAverageRatesChangedEvent>
    {
        public const int SearchKeystrokeTimeoutMilliseconds = 300;

        public const string ClickToShowNonRefundableRates
            = "SELECTED RATE IS NON-REFUNDABLE. CLICK {HERE} TO SHOW NON-REFUNDABLE RATES.";

        public const string ClickToResetRateFilters
            = "SELECTED RATE DOES NOT MATCH FILTER CRITERIA. CLICK {HERE} TO RESET FILTERS.";

        public const string NoAdditionalRatesFound = "NO ADDITIONAL RATES FOUND";
        public const int DefaultSelectedRateLineNumber = 1;
        private const string FilterCallbackName = "Filter";
        private readonly IEventAggregator eventAggregator;
        private readonly IRateDataService rateDataService;
        private readonly IHotelDataService hotelDataService;
        private readonly IApplicationDispatcherService appDispatcherService;
        private readonly ILaunchParametersService launchParametersService;
        private readonly ILoggingService loggingService;
        private readonly CallbackScheduler scheduler;
        private bool skipRateSelectionChangeHandling;
        private int? bookingStartedForLineNumber;
        private int? preselectRateLine;
        private RateInfo autoSelectedBestRate;
        private RangeObservableCollection<IRateInfoDisplayModel> displayedRates;
        private IRateInfoDisplayModel selectedRate;
        private RateSortingParameters rateSortingParameters;
        private RateFilteringParameters rateFilteringParameters;
        private string hotelInfoText;
        private string hotelInfoTooltip;
        private string phoneNumber;
        private bool isLoading;
        private bool isVisible;
        private bool isNoItemsBlockVisible;
        private string noItemsTextStart;
        private string noItemsTextEnd;
        private string noItemsLinkText;
        private bool isLoadMoreButtonVisible;
        private bool resetHotelsListScroll;
        private bool bringSelectedRateToTop;
        private bool isTextSearchBtnPressed;
        private bool containsNonRefundableRates;
        private bool sortingChanged;
        private bool ignoreFiltering;
        private IRateInfoDisplayModel postponedSelectedRate;
        private TerminalCustomActionType postponedFilterResetAction;

        /// <summary>
        ///     Initializes a new instance of the <see cref="RatesViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">
        ///     The event aggregator.
        /// </param>
        /// <param name="rateDataService">
        ///     The rate data service.
        /// </param>
        /// <param name="hotelDataService">
        ///     The hotel data service.
        /// </param>
        /// <param name="dispatcherService">
        ///     The dispatcher service.
        /// </param>
        /// <param name="launchParametersService">
        ///     The launch parameters service.
        /// </param>
        public RatesViewModel(
            IEventAggregator eventAggregator,
            IRateDataService rateDataService,
            IHotelDataService hotelDataService,
            IApplicationDispatcherService dispatcherService,
            ILaunchParametersService launchParametersService,
            IHotelRetailStateService hotelRetailStateService,
            ILoggingService loggingService)
        {
            this.eventAggregator = eventAggregator;
            this.rateDataService = rateDataService;
            this.hotelDataService = hotelDataService;
            this.appDispatcherService = dispatcherService;
            this.launchParametersService = launchParametersService;
            this.loggingService = loggingService;
            this.DisplayedRates = new RangeObservableCollection<IRateInfoDisplayModel>();
            this.RateFilteringParameters = new RateFilteringParameters(hotelRetailStateService);
            this.RateSortingParameters = new RateSortingParameters();
            this.eventAggregator.Subscribe(this);
            this.SetInitialSorting();
            this.IsNoItemsBlockVisible = false;
            this.skipRateSelectionChangeHandling = false;
            this.IsTextSearchBtnPressed = false;

            this.scheduler = new CallbackScheduler();
            // Every text search filter goes through this named timer. SearchTextChanged and
            // OnRemoveFiltersLinkClick restart it by this name.
            this.scheduler.InitNewTimerWithCallback(FilterCallbackName, callback => this.UpdateRatesOnTextChanged());
            if (hotelRetailStateService != null)
            {
                // With no retail state service, the non-refundable filter keeps the value set by
                // RateFilteringParameters.
                this.RateFilteringParameters.IsNonRefundableIncluded = hotelRetailStateService.InitialState.RatesIsNonRefundableIncluded;
            }
        }

        /// <summary>
        ///     Gets the displayed rates.
        /// </summary>
        public RangeObservableCollection<IRateInfoDisplayModel> DisplayedRates
        {
            get => this.displayedRates;
            set
            {
                if (ReferenceEquals(this.displayedRates, value))
                {
                    return;
                }
                this.displayedRates = value;
                NotifyOfPropertyChange(() => this.DisplayedRates);
            }
        }

        /// <summary>
        ///     Gets the data mapped to hotel row model which belongs to clicked button of Online Bookings >
        ///     Standard Rate row.
        /// </summary>
        public IRateInfoDisplayModel SelectedRate
        {
            get => this.selectedRate;
            set
            {
                if (ReferenceEquals(this.selectedRate, value))
                {
                    return;
                }
                this.selectedRate = value;
                NotifyOfPropertyChange(() => this.SelectedRate);
            }
        }

        /// <summary>
        ///     Gets or sets the rate sorting parameters.
        /// </summary>
        public RateSortingParameters RateSortingParameters
        {
            get => this.rateSortingParameters;
            set
            {
                if (ReferenceEquals(this.rateSortingParameters, value))
                {
                    return;
                }
                this.rateSortingParameters = value;
                NotifyOfPropertyChange(() => this.RateSortingParameters);
            }
        }

        /// <summary>
        ///     Gets or sets the rate filtering parameters.
        /// </summary>
        public RateFilteringParameters RateFilteringParameters
        {
            get => this.rateFilteringParameters;
            set
            {
                if (ReferenceEquals(this.rateFilteringParameters, value))
                {
                    return;
                }
                this.rateFilteringParameters = value;
                NotifyOfPropertyChange(() => this.RateFilteringParameters);
            }
        }

        /// <summary>
        ///     Gets the text of the mapped selected hotel for display.
        /// </summary>
        public string HotelInfoText
        {
            get => this.hotelInfoText;
            set
            {
                if (string.Equals(this.hotelInfoText, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.hotelInfoText = value;
                NotifyOfPropertyChange(() => this.HotelInfoText);
            }
        }

        /// <summary>
        ///     Gets the hotel info tooltip.
        /// </summary>
        public string HotelInfoTooltip
        {
            get => this.hotelInfoTooltip;
            set
            {
                if (string.Equals(this.hotelInfoTooltip, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.hotelInfoTooltip = value;
                NotifyOfPropertyChange(() => this.HotelInfoTooltip);
            }
        }

        /// <summary>
        ///     Gets the phone number.
        /// </summary>
        public string PhoneNumber
        {
            get => this.phoneNumber;
            private set
            {
                if (string.Equals(this.phoneNumber, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.phoneNumber = value;
                NotifyOfPropertyChange(() => this.PhoneNumber);
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether shell should lock, while loading something.
        /// </summary>
        public bool IsLoading
        {
            get => this.isLoading;
            set
            {
                if (Equals(this.isLoading, value))
                {
                    return;
                }
                this.isLoading = value;
                NotifyOfPropertyChange(() => this.IsLoading);
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether selected hotel's rates list is visible.
        /// </summary>
        public bool IsVisible
        {
            get => this.isVisible;
            set
            {
                if (Equals(this.isVisible, value))
                {
                    return;
                }
                this.isVisible = value;
                NotifyOfPropertyChange(() => this.IsVisible);
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether items block is visible.
        /// </summary>
        public bool IsNoItemsBlockVisible
        {
            get => this.isNoItemsBlockVisible;
            set
            {
                if (Equals(this.isNoItemsBlockVisible, value))
                {
                    return;
                }
                this.isNoItemsBlockVisible = value;
                NotifyOfPropertyChange(() => this.IsNoItemsBlockVisible);
            }
        }

        /// <summary>
        ///     Gets or sets the no items text start.
        /// </summary>
        public string NoItemsTextStart
        {
            get => this.noItemsTextStart;
            set
            {
                if (string.Equals(this.noItemsTextStart, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.noItemsTextStart = value;
                NotifyOfPropertyChange(() => this.NoItemsTextStart);
            }
        }

        /// <summary>
        ///     Gets or sets the no items text end.
        /// </summary>
        public string NoItemsTextEnd
        {
            get => this.noItemsTextEnd;
            set
            {
                if (string.Equals(this.noItemsTextEnd, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.noItemsTextEnd = value;
                NotifyOfPropertyChange(() => this.NoItemsTextEnd);
            }
        }

        /// <summary>
        ///     Gets or sets the no items link text.
        /// </summary>
        public string NoItemsLinkText
        {
            get => this.noItemsLinkText;
            set
            {
                if (string.Equals(this.noItemsLinkText, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.noItemsLinkText = value;
                NotifyOfPropertyChange(() => this.NoItemsLinkText);
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether load more button is visible.
        /// </summary>
        public bool IsLoadMoreButtonVisible
        {
            get => this.isLoadMoreButtonVisible;
            set
            {
                if (Equals(this.isLoadMoreButtonVisible, value))
                {
                    return;
                }
                this.isLoadMoreButtonVisible = value;
                NotifyOfPropertyChange(() => this.IsLoadMoreButtonVisible);
            }
        }

        /// <summary>
        ///     Gets or sets whether hotels list should scroll to the beginning after reload.
        /// </summary>
        public bool ResetHotelsListScroll
        {
            get => this.resetHotelsListScroll;
            set
            {
                if (Equals(this.resetHotelsListScroll, value))
                {
                    return;
                }
                this.resetHotelsListScroll = value;
                NotifyOfPropertyChange(() => this.ResetHotelsListScroll);
            }
        }

        /// <summary>
        /// Only the GDS provider code "1P" counts as Worldspan. A missing service or missing
        /// parameters count as not Worldspan.
        /// </summary>
        public bool IsWorldspanProvider => this.launchParametersService?.LaunchParameters?.GdsProvider == "1P";

        /// <summary>
        /// Gets or sets a value indicating whether the selected rate should be brought to the top of the list.
        /// </summary>
        public bool BringSelectedRateToTop
        {
            get => this.bringSelectedRateToTop;
            set
            {
                if (Equals(this.bringSelectedRateToTop, value))
                {
                    return;
                }
                this.bringSelectedRateToTop = value;
                NotifyOfPropertyChange(() => this.BringSelectedRateToTop);
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the text is being searched by the user.
        /// </summary>
        public bool IsTextSearchBtnPressed
        {
            get => this.isTextSearchBtnPressed;
            set
            {
                if (Equals(this.isTextSearchBtnPressed, value))
                {
                    return;
                }
                this.isTextSearchBtnPressed = value;
                NotifyOfPropertyChange(() => this.IsTextSearchBtnPressed);
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether any of the loaded rates is non-refundable.
        /// </summary>
        public bool ContainsNonRefundableRates
        {
            get => this.containsNonRefundableRates;
            set
            {
                if (Equals(this.containsNonRefundableRates, value))
                {
                    return;
                }
                this.containsNonRefundableRates = value;
                NotifyOfPropertyChange(() => this.ContainsNonRefundableRates);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether sorting by one of the columns was clicked.
        /// </summary>
        private bool SortingChanged
        {
            get => this.sortingChanged;
            set
            {
                if (Equals(this.sortingChanged, value))
                {
                    return;
                }
                this.sortingChanged = value;
                NotifyOfPropertyChange(() => this.SortingChanged);
            }
        }

        /// <summary>
        ///     Gets or sets whether rate filtering should be skipped while a custom action changes the filters.
        /// </summary>
        private bool IgnoreFiltering
        {
            get => this.ignoreFiltering;
            set
            {
                if (Equals(this.ignoreFiltering, value))
                {
                    return;
                }
                this.ignoreFiltering = value;
                NotifyOfPropertyChange(() => this.IgnoreFiltering);
            }
        }

        /// <summary>
        ///     Stores the suitable rate when filtering options are changed.
        /// </summary>
        private IRateInfoDisplayModel PostponedSelectedRate
        {
            get => this.postponedSelectedRate;
            set
            {
                if (ReferenceEquals(this.postponedSelectedRate, value))
                {
                    return;
                }
                this.postponedSelectedRate = value;
                NotifyOfPropertyChange(() => this.PostponedSelectedRate);
            }
        }

        /// <summary>
        ///     Gets or sets action that should be executed after rate filtering parameters were reset.
        /// </summary>
        private TerminalCustomActionType PostponedFilterResetAction
        {
            get => this.postponedFilterResetAction;
            set
            {
                if (Equals(this.postponedFilterResetAction, value))
                {
                    return;
                }
                this.postponedFilterResetAction = value;
                NotifyOfPropertyChange(() => this.PostponedFilterResetAction);
            }
        }

        /// <summary>
        ///     Deactivates the RatesViewModel.
        /// </summary>
        public void Close()
        {
            this.loggingService.LogInfo();

            this.DisplayedRates.Clear();
            this.IsVisible = false;
            this.hotelDataService.UnselectHotel();
            this.ClearNameSearch();
        }

        /// <summary>
        ///     Sets the initial sorting.
        /// </summary>
        public void SetInitialSorting()
        {
            this.loggingService.LogInfo();

            this.RateSortingParameters.RateTypeButtonSortOrder = SortOrder.Ascending;
            this.RateSortingParameters.SelectedSortOrder = SortOrder.Ascending;
            this.RateSortingParameters.SelectedSortType = RateSortType.RateType;
        }

        /// <summary>
        ///     Sets the sorting, rate filtering is performed by SetFiltering.
        /// </summary>
        public void SetSorting(RateSortType rateSortType)
        {
            this.loggingService.LogInfo($"RateSortType: {rateSortType}");

            this.SortingChanged = true;
            this.RateSortingParameters.UpdateButtonStates(rateSortType);
            this.ReloadDisplayRates();
        }
        
        /// <summary>
        ///     Sets the rates filtering. Reloads the displayed rates, preserving the <see cref="SelectedRate"/>.
        /// </summary>
        public void SetFiltering()
        {
            this.loggingService.LogInfo();

            // Avoid handling while a custom action is changing the filter parameters
            if (this.IgnoreFiltering)
            {
                return;
            }
            ReloadDisplayRates(true);
        }

        /// <summary>
        ///     Rate has been selected. Triggers the event if rate was selected or unselected while the rates for the
        ///     selected hotel are loaded. Prints info for the selected rate if any.
        /// </summary>
        public void RateSelected()
        {
            this.loggingService.LogInfo();

            this.PostponedSelectedRate = null;
            if (this.skipRateSelectionChangeHandling)
            {
                return;
            }

            // The service selection is looked up by line number in the service's filtered list,
            // not taken from the display model itself.
            this.rateDataService.SelectedRate =
                this.SelectedRate == null
                    ? null
                    : this.rateDataService.FilteredSortedRates.FirstOrDefault(
                          r => r.LineNumber == this.SelectedRate.LineNumber);

            if (this.SelectedRate != null)
            {
                AnalyticHelper.Analytic.HotelRatesSelected++;
            }

            // This condition is true whenever any rates are displayed, so the RateUnselectedEvent
            // branch below is never reached. A null selection with rows on screen is published as
            // a RateSelectedEvent with a null plan type.
            if (this.SelectedRate != null || this.SelectedRate == null && this.DisplayedRates.Count > 0)
            {
                this.loggingService.LogInfo(
                    $"RateSelectedEvent has been PublishOnUIThread. Hotel: {this.hotelDataService?.SelectedHotel?.HotelIdentifier}; Rate: {this.SelectedRate?.RatePlanType}");

                this.eventAggregator.PublishOnUIThread(new RateSelectedEvent(
                                                           this.SelectedRate?.RatePlanType,
                                                           this.hotelDataService?.SelectedHotel?.HotelIdentifier));
            }
            else if (this.DisplayedRates.Count > 0)
            {
                this.loggingService.LogInfo("RateUnselectedEvent has been PublishOnUIThread");

                this.eventAggregator.PublishOnUIThread(new RateUnselectedEvent());
            }
        }

        /// <summary>
        ///     Set value for IsLoading
        /// </summary>
        public void Handle(SetIsLoadingEvent message)
        {
            this.loggingService.LogInfo($@"SetIsLoadingEvent. IsLoading: {message.IsLoading}");

            this.IsLoading = message.IsLoading;
        }

        /// <summary>
        ///     Shows the rates for the selected hotel.
        /// </summary>
        public async Task Handle(HotelSelectedEvent message)
        {
            this.loggingService.LogInfo(nameof(HotelSelectedEvent));

            var hotelInfo = this.hotelDataService.GetSelectedUnmappedHotel();
            this.PhoneNumber = hotelInfo?.GetPrioritizedPhone()?.FormattedPhoneNumber;

            await this.ReloadRatesForSelectedHotel();
        }

        /// <summary>
        ///     Close the rates view.
        /// </summary>
        public void Handle(HotelUnselectedEvent message)
        {
            this.loggingService.LogInfo(nameof(HotelUnselectedEvent));

            this.ClearAndClose();
        }

        /// <summary>
        ///     New search has been started. Close the rates view.
        /// </summary>
        public void Handle(HotelsSearchStartedEvent message)
        {
            this.loggingService.LogInfo(nameof(HotelsSearchStartedEvent));

            this.ClearAndClose();
            // A new search resets sorting and filters, but a hotel being unselected keeps them.
            this.SetInitialSorting();
            this.RateFilteringParameters.Reset();
        }

        /// <summary>
        ///     Selects rate with the specified line number.
        /// </summary>
        /// <param name="message"><see cref="SelectRateLineEvent"/>.</param>
        public void Handle(SelectRateLineEvent message)
        {
            this.loggingService.LogInfo($"SelectRateLineEvent. RateLine: {message.RateLine}");

            // With no rows loaded yet, or when a preset is requested, the line is stored and
            // applied by the next UpdateDisplayedRates. No result is set on the message in that
            // case.
            if (this.DisplayedRates.Count == 0 || message.PresetSelectedRateLine)
            {
                this.preselectRateLine = message.RateLine;
                return;
            }
            var result = this.SelectRateByLine(message.RateLine);
            message.SetResult(result ? CommandResponse.Success : CommandResponse.InvalidMessageFormat);
        }

        /// <summary>
        ///     Reloads the rates for the selected hotel and selects the previously selected line again.
        /// </summary>
        public async Task Handle(RatesUpdatedEvent message)
        {
            this.loggingService.LogInfo("RatesUpdatedEvent. RateLine");

            // The line number is captured before the reload clears the list. The same line is then
            // reselected, whatever rate now holds it.
            var selectedRoomType = this.SelectedRate?.LineNumber;
            await this.ReloadRatesForSelectedHotel();
            if (selectedRoomType != null)
            {
                this.SelectRateByLine(selectedRoomType.Value);
            }
        }

        /// <summary>
        ///     Reloads rate info for selected rates.
        /// </summary>
        public void Handle(RateUpdatedEvent message)
        {
            this.loggingService.LogInfo($"RateUpdatedEvent. Rate: {message?.RateInfo?.RatePlanType}");

            if (message?.RateInfo == null)
            {
                return;
            }
            var oldModels = this.DisplayedRates.Where(el => el.RatePlanType == message.RateInfo.RatePlanType).ToList();
            if (!oldModels.Any())
            {
                return;
            }
            var oldModel = oldModels.First();

            var ratesIndex = this.DisplayedRates.IndexOf(oldModel);
            var wasSelected = this.SelectedRate;
            var updatedModel = this.rateDataService.GetRateDisplayModel(message.RateInfo.RatePlanType);
            // The refreshed model takes over the old line number and drops the show-value logic,
            // because its rate value is now loaded. It also takes the old model's position in the
            // list.
            updatedModel.LineNumber = oldModel.LineNumber;
            updatedModel.UseShowLogic = false;
            this.DisplayedRates.RemoveAt(ratesIndex);
            this.DisplayedRates.Insert(ratesIndex, updatedModel);
            if (wasSelected != null && wasSelected.RatePlanType == message.RateInfo.RatePlanType)
            {
                // Do not increase selection count
                AnalyticHelper.Analytic.HotelRatesSelected--;

                this.SelectRateByLine(wasSelected.LineNumber);
                var line = this.bookingStartedForLineNumber;

                // If booking was started for this line before its rate was loaded,
                // then we need to start booking it.
                if (wasSelected.LineNumber == line && line != null)
                {
                    this.RateBookingPressed(updatedModel);
                    this.bookingStartedForLineNumber = null;
                }
            }
        }

        /// <summary>
        ///     Selects a rate with lowest payment amount.
        /// </summary>
        public async Task Handle(RateValueClickedEvent message)
        {
            this.loggingService.LogInfo($"RateValueClickedEvent. Rate: {message?.SelectedRate?.RatePlanType}");

            this.autoSelectedBestRate = message?.SelectedRate;
            this.BringSelectedRateToTop = this.autoSelectedBestRate != null;
            await this.ReloadRatesForSelectedHotel();
        }

        /// <summary>
        ///     Handles Worldspan custom actions.
        /// </summary>
        public void Handle(TerminalCustomActionEvent message)
        {
            this.loggingService.LogInfo($"TerminalCustomActionEvent. ActionType: {message?.ActionType}");

            if (message != null)
            {
                this.ExecuteCustomAction(message.ActionType);
            }
        }

        /// <summary>
        ///     Averages setting has changed, update models.
        /// </summary>
        public void Handle(ShowAverageRatesChangedEvent message)
        {
            this.rateDataService.UpdateRateModels();
        }

        /// <summary>
        ///     Rate booking starts.
        /// </summary>
        public void RateBookingPressed(IRateInfoDisplayModel rate)
        {
            this.loggingService.LogInfo($"Rate: {rate?.RatePlanType}");

            // When the user clicks on the button with bookable rate that hasn't a rate value,
            // we should select rate by line.
            if (rate?.UseShowLogic == true && rate.Total.Value == null)
            {
                this.bookingStartedForLineNumber = rate.LineNumber;
                this.SelectRateByLine(rate.LineNumber);
                return;
            }

            AnalyticHelper.Analytic.BookButtonClicks++;

            // A check-out date on or before check-in is refused before any window opens or the
            // shell is disabled.
            if (this.hotelDataService.CheckoutDate <= this.hotelDataService.CheckinDate)
            {
                // Prevent booking for impossible check-out date.
                this.loggingService.LogInfo("TerminalErrorMessageEvent has been PublishOnUIThread: Invalid Date");

                this.eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent("Invalid Date"));
                return;
            }

            if (!string.IsNullOrWhiteSpace(rate?.RatePlanType))
            {
                this.SelectRateByLine(rate.LineNumber);

                this.loggingService.LogInfo("DisableShellForInputEvent has been PublishOnUIThread");

                this.eventAggregator.PublishOnUIThread(new DisableShellForInputEvent(true, true));
                try
                {
                    this.loggingService.LogInfo("TravelerInformationWindowOpenEvent has been PublishOnUIThread");

                    this.eventAggregator.PublishOnUIThread(new TravelerInformationWindowOpenEvent { ResetActiveCommand = false });

                    this.loggingService.LogInfo(
                        $"BookingWindowOpenEvent has been PublishOnUIThread. Hotel: {this.hotelDataService.SelectedHotelIdentifier}; Rate: {rate.RatePlanType}");

                    this.eventAggregator.PublishOnUIThread(
                        new BookingWindowOpenEvent(rate, this.hotelDataService.SelectedHotelIdentifier));
                }
                finally
                {
                    // The shell is enabled again after a delay in the background, even if
                    // publishing throws. The delay keeps quick clicks from reaching the search
                    // panel in the meantime.
                    Task.Run(this.EnableShellWithDelayToSkipUselessUiActions);
                }
            }
        }

        /// <summary>
        ///     Loads the next rates for selected hotel (if any).
        /// </summary>
        public async void LoadMoreRates()
        {
            this.loggingService.LogInfo();

            this.DisplayedRates.Clear();
            this.IsLoading = true;
            try
            {
                this.IsLoadMoreButtonVisible = false;
                var selectedHotel = this.hotelDataService?.SelectedHotelIdentifier;
                var  hotelIsReloaded = await this.rateDataService.LoadMoreRatesForSelectedHotel();
                // A failed reload hides the panel, and a successful one leaves its visibility as
                // it was. The list is cleared first so stale rows are not shown while loading.
                this.IsVisible &= hotelIsReloaded;
                if (hotelIsReloaded)
                {
                    this.ReloadDisplayRates();

                    this.loggingService.LogInfo(
                        $"DisplayedHotelReloadEvent has been PublishOnUIThread. Hotel: {selectedHotel?.PropertyIdentifier}");

                    this.eventAggregator.PublishOnUIThread(new DisplayedHotelReloadEvent(selectedHotel));
                }
                this.IsLoadMoreButtonVisible = this.rateDataService.CanLoadMoreRates;
                // The "no additional rates" message appears only after a successful reload that
                // has no further pages and returned no new rates.
                if (hotelIsReloaded && !this.IsLoadMoreButtonVisible && !this.rateDataService.ContainsNewRates())
                {
                    this.loggingService.LogInfo($"TerminalMessageEvent has been PublishOnUIThread. {NoAdditionalRatesFound}");

                    this.eventAggregator.PublishOnUIThread(new TerminalMessageEvent(NoAdditionalRatesFound));
                }
            }
            finally
            {
                this.IsLoading = false;
            }
            this.UpdateHeadersText();
        }

        /// <summary>
        ///     Adds the name based rate filtering.
        /// </summary>
        public void ToggleHotelNameFiltering()
        {
            this.loggingService.LogInfo();

            // SetFiltering runs before the highlight is updated, so the highlight is applied to
            // the rows of the filtered list.
            this.RateFilteringParameters.IsNameSearchFilter = this.IsTextSearchBtnPressed;
            this.SetFiltering();
            var searchReplacementStr = this.IsTextSearchBtnPressed ? this.RateFilteringParameters.NameSearchText : string.Empty;
            foreach(var displayedRates in this.DisplayedRates)
            {
                displayedRates.SearchedText = searchReplacementStr;
            }
        }

        /// <summary>
        ///     Searched string has changed, add a delay to wait for a pause in user input.
        /// </summary>
        public void SearchTextChanged()
        {
            this.loggingService.LogInfo();

            // Each keystroke restarts the 300 ms timer, so filtering runs once after typing
            // pauses.
            this.scheduler.ScheduleNextCallback(FilterCallbackName, TimeSpan.FromMilliseconds(SearchKeystrokeTimeoutMilliseconds));
        }

        /// <summary>
        ///     Clears the name search.
        /// </summary>
        public void ClearNameSearch()
        {
            this.loggingService.LogInfo();

            this.RateFilteringParameters.IsNameSearchFilter = false;
            this.RateFilteringParameters.NameSearchText = string.Empty;
        }

        /// <summary>
        ///     Adds selected rate to the Trip Quote.
        /// </summary>
        /// <param name="rate">The rate model.</param>
        public async void AddToTripQuotePressed(IRateInfoDisplayModel rate)
        {
            this.loggingService.LogInfo($"Rate: {rate?.RatePlanType}");

            if (rate == null)
            {
                return;
            }

            using (Tracker.StartOperation<IRequestTelemetryData>("Add to trip quotes"))
            {
                this.loggingService.LogInfo("DisableShellForInputEvent has been PublishOnUIThread");

                this.eventAggregator.PublishOnUIThread(new DisableShellForInputEvent(true, true));
                var result = false;
                try
                {
                    // ConfigureAwait(false) lets the finally block continue off the UI thread.
                    // IsAddedToTripQuote stays false when the call throws.
                    result = await this.rateDataService.AddToTripQuote(rate.RatePlanType).ConfigureAwait(false);
                }
                finally
                {
                    rate.IsAddedToTripQuote = result;
                    await this.EnableShellWithDelayToSkipUselessUiActions();
                }
            }
        }

        /// <summary>
        ///     Resets filtering params when 'Remove filters' link is clicked in 'No available rates' text.
        /// </summary>
        public void OnRemoveFiltersLinkClick()
        {
            this.loggingService.LogInfo();

            this.ExecuteCustomAction(this.PostponedFilterResetAction);
            this.PostponedFilterResetAction = TerminalCustomActionType.None;
            // Name filtering was switched off by the reset action. When text remains, the
            // debounced callback turns name filtering back on.
            if (!string.IsNullOrEmpty(this.RateFilteringParameters.NameSearchText))
            {
                this.scheduler.ScheduleNextCallback(FilterCallbackName, TimeSpan.FromMilliseconds(SearchKeystrokeTimeoutMilliseconds));
            }
        }

        /// <summary>
        ///     Shows the rates for the selected hotel or hides the rates panel.
        /// </summary>
        private async Task ReloadRatesForSelectedHotel()
        {
            this.loggingService.LogInfo();

            // Reloads requested while another load is running are dropped, not queued.
            if (this.IsLoading)
            {
                return;
            }
            this.ClearNameSearch();
            await this.appDispatcherService.RunNewTask(() =>
            {
                this.IsLoading = true;
                try
                {
                    this.appDispatcherService.BeginInvoke(() => this.DisplayedRates.Clear());

                    var selectedHotelLoadComplete = this.rateDataService.LoadSelectedHotelRates();
                    this.IsVisible = selectedHotelLoadComplete;
                    // The rates panel animation must not restart while this runs, so the
                    // background task blocks here and does not yield.
                    Task.Delay(200).Wait(); // sync wait to not restart animation during execution
                    if (selectedHotelLoadComplete)
                    {
                        this.ReloadDisplayRates();
                    }
                    this.IsLoadMoreButtonVisible = this.rateDataService.CanLoadMoreRates;
                    this.UpdateHeadersText();
                    if (!selectedHotelLoadComplete)
                    {
                        this.loggingService.LogInfo(
                            $"RateSelectedEvent has been PublishOnUIThread; Rate: null; Hotel: {this.hotelDataService?.SelectedHotel?.HotelIdentifier}");

                        this.eventAggregator.PublishOnUIThread(new RateSelectedEvent(
                                                                   null,
                                                                   this.hotelDataService?.SelectedHotel?.HotelIdentifier));

                        // When the hotel fails to load, only a negative preselected line, meaning
                        // show details, is applied here. Other lines stay pending until rates are
                        // displayed.
                        if (this.preselectRateLine.HasValue && this.preselectRateLine.Value < 0)
                        {
                            this.SelectRateByLine(this.preselectRateLine.Value);
                            this.preselectRateLine = null;
                        }
                    }
                }
                finally
                {
                    this.IsLoading = false;
                }
            });
        }

        /// <summary>
        ///     Unselects rate and triggers leave rate selection event.
        /// </summary>
        private void UnselectRate()
        {
            this.loggingService.LogInfo();

            this.SelectedRate = this.rateDataService.SelectedRate = null;

            this.loggingService.LogInfo("RateUnselectedEvent has been PublishOnUIThread");

            this.eventAggregator.PublishOnUIThread(new RateUnselectedEvent());
        }

        /// <summary>
        ///     Performs Worldspan custom action on filtering parameters of rate data service.
        /// </summary>
        /// <param name="action">Action type to be executed.</param>
        private void ExecuteCustomAction(TerminalCustomActionType action)
        {
            this.loggingService.LogInfo($"ActionType: {action}");

            switch (action)
            {
                case TerminalCustomActionType.ShowBreakfastAndSmokingRates:
                    // IgnoreFiltering makes SetFiltering return early while several filter
                    // properties change, so the list is reloaded once at the end and not once per
                    // property.
                    this.IgnoreFiltering = true;
                    // Reset name search
                    this.RateFilteringParameters.IsNameSearchFilter = false;
                    this.IsTextSearchBtnPressed = false;

                    // Reset extra filters
                    this.RateFilteringParameters.IsBreakfast = false;
                    this.RateFilteringParameters.IsNonSmoking = false;
                    break;

                case TerminalCustomActionType.ShowNonRefundableRates:
                    this.IgnoreFiltering = true;

                    // Reset name search
                    this.RateFilteringParameters.IsNameSearchFilter = false;
                    this.IsTextSearchBtnPressed = false;
                    this.RateFilteringParameters.IsNonRefundableIncluded = true;
                    break;

                case TerminalCustomActionType.ShowAllPossibleRates:
                    this.IgnoreFiltering = true;

                    // Reset name search
                    this.RateFilteringParameters.IsNameSearchFilter = false;
                    this.IsTextSearchBtnPressed = false;

                    // Reset extra filters
                    this.RateFilteringParameters.IsBreakfast = false;
                    this.RateFilteringParameters.IsNonSmoking = false;
                    this.RateFilteringParameters.IsNonRefundableIncluded = true;
                    break;

                default:
                    // Unknown actions, including None, return before IgnoreFiltering is touched
                    // and before any reload happens.
                    return;
            }
            this.IgnoreFiltering = false;

            // No triggering of filtering handling is done on property change, called manually.
            var postponedSelectedRate = this.PostponedSelectedRate;
            this.SetFiltering();
            this.SelectedRate = postponedSelectedRate ?? this.SelectedRate;
        }

        /// <summary>
        ///     Selects best price rate if rates has been retrieved for first time.
        /// </summary>
        private void AutoSelectMostSuitableRate(int? rateLineNumber)
        {
            this.loggingService.LogInfo($"RateLineNumber: {rateLineNumber}");

            // A null or zero line means nothing usable is selected. Line 1 is tried first, unless
            // a best rate was requested by a rate value click. If line 1 does not exist, the code
            // falls through to the steps below.
            if ((rateLineNumber == null || rateLineNumber == 0)
                && this.autoSelectedBestRate == null
                && this.SelectRateByLine(DefaultSelectedRateLineNumber))
            {
                return;
            }

            // An existing selection is kept by line number when no best rate was requested, and
            // GetMostSuitableRate is not consulted.
            if (rateLineNumber != null && this.autoSelectedBestRate == null)
            {
                this.SelectRateByLine(rateLineNumber.Value);
                return;
            }

            var suitableRate = this.rateDataService.GetMostSuitableRate(this.autoSelectedBestRate);

            if (suitableRate == null || suitableRate == this.SelectedRate)
            {
                return;
            }
            // The requested best rate is used once. Clearing it stops later reloads from pulling
            // the selection back to it.
            this.autoSelectedBestRate = null;
            this.PostponedSelectedRate = suitableRate;
            this.PostponedFilterResetAction = this.GetRequiredActionType(this.RateFilteringParameters, suitableRate);
            if (this.rateDataService.FilteredSortedRates != null && this.rateDataService.FilteredSortedRates.Any())
            {
                // Rates returned but the best one is not among them.
                // Show a message on how to get the original (better) rate.

                if (suitableRate.LineNumber > 0)
                {
                    this.SelectedRate = suitableRate;
                    return;
                }
                // Only the breakfast and smoking reset uses the filter message. Both actions that
                // include non-refundable rates use the non-refundable message.
                var customMessageActionType = this.PostponedFilterResetAction == TerminalCustomActionType.ShowBreakfastAndSmokingRates
                                                  ? ClickToResetRateFilters
                                                  : ClickToShowNonRefundableRates;

                this.loggingService.LogInfo(
                    $"TerminalCustomMessageEvent has been PublishOnUIThread. Message: {customMessageActionType}");

                this.eventAggregator.PublishOnUIThread(new TerminalCustomMessageEvent(
                                                            customMessageActionType,
                                                            TagType.Hyperlink,
                                                            this.PostponedFilterResetAction));
            }
        }

        /// <summary>
        ///     Gets the <see cref="TerminalCustomActionType"/> according to the rate's specified attributes.
        /// </summary>
        /// <param name="rateFilteringParameters">Rates filtering parameters.</param>
        /// <param name="rate">Rate which has been decided to replace the selected one..</param>
        private TerminalCustomActionType GetRequiredActionType(
            RateFilteringParameters rateFilteringParameters,
            IRateInfoDisplayModel rate)
        {
            var excludeRefundable = false;
            var excludeBreakfast = false;
            var excludeNonSmoking = false;
            if (rateFilteringParameters.IsBreakfast)
            {
                excludeBreakfast = !rate.BreakfastIncluded;
            }
            if (rateFilteringParameters.IsNonSmoking)
            {
                excludeNonSmoking = rate.IsSmoking;
            }
            // A rate counts as hidden by the refundable filter only when non-refundable rates are
            // currently excluded and the rate carries the exclude indicator.
            if (!rateFilteringParameters.IsNonRefundableIncluded)
            {
                excludeRefundable = rate.ExcludeNonRefundableIndicator;
            }
            var notifyExtraFiltersRemoval = excludeBreakfast || excludeNonSmoking;

            // The result escalates from breakfast and smoking only, to non-refundable only, to all
            // filters, depending on which filters hide the rate. If nothing hides it, the result
            // is still ShowBreakfastAndSmokingRates.
            if (excludeRefundable)
            {
                return notifyExtraFiltersRemoval ? TerminalCustomActionType.ShowAllPossibleRates : TerminalCustomActionType.ShowNonRefundableRates;
            }
            return TerminalCustomActionType.ShowBreakfastAndSmokingRates;
        }

        /// <summary>
        ///     Gets the <see cref="TerminalCustomActionType"/> according to the specified filters parameters.
        /// </summary>
        /// <param name="rateFilteringParameters">Rates filtering parameters.</param>
        private TerminalCustomActionType GetRequiredActionType(RateFilteringParameters rateFilteringParameters)
        {
            var includeBreakfast = rateFilteringParameters.IsBreakfast;
            var includeNonSmoking = rateFilteringParameters.IsNonSmoking;
            var excludeRefundable = !rateFilteringParameters.IsNonRefundableIncluded;

            // This overload has no rate to test, so it treats every active extra filter as a
            // possible cause of the empty list.
            var notifyExtraFiltersRemoval = includeBreakfast || includeNonSmoking;

            if (excludeRefundable)
            {
                return notifyExtraFiltersRemoval ? TerminalCustomActionType.ShowAllPossibleRates : TerminalCustomActionType.ShowNonRefundableRates;
            }
            return TerminalCustomActionType.ShowBreakfastAndSmokingRates;
        }

        /// <summary>
        ///     Updates the text headers.
        /// </summary>
        private void UpdateHeadersText()
        {
            this.loggingService.LogInfo();

            var hotelResult = this.hotelDataService?.SelectedHotel;

            this.HotelInfoText = hotelResult?.ShortName;
            this.HotelInfoTooltip = hotelResult?.Caption;
        }

        /// <summary>
        ///     Selects the <see cref="SelectedRate"/> with the specified line number.
        ///     If the line number is less than 0, clears the selection and triggers event ShowDetailsEvent.
        /// </summary>
        /// <param name="lineNumber">Line number.</param>
        private bool SelectRateByLine(int lineNumber)
        {
            this.loggingService.LogInfo($"LineNumber: {lineNumber}");

            // Negative line numbers are a request to show hotel details, not a rate. They count as
            // a successful selection.
            if (lineNumber < 0)
            {
                this.SelectedRate = null;

                this.loggingService.LogInfo("ShowDetailsEvent has been PublishOnUIThread. TabToShow: Details");

                this.eventAggregator.PublishOnUIThread(new ShowDetailsEvent {TabToShow = HotelDetailsTabType.Details});
                return true;
            }

            var rateToSelect = this.DisplayedRates.FirstOrDefault(r => r.LineNumber == lineNumber);
            this.SelectedRate = rateToSelect;

            // A pending booking is kept only while the same line stays selected. Selecting any
            // other line cancels it.
            if (lineNumber != this.bookingStartedForLineNumber)
            {
                this.bookingStartedForLineNumber = null;
            }
            return this.SelectedRate != null;
        }
        
        /// <summary>
        ///     Reloads display rates for selected hotel and selects <see cref="SelectedRate"/> according to
        ///     the <paramref name="preserveSelected"/>. 
        /// </summary>
        /// <param name="preserveSelected">Indicates whether the <see cref="SelectedRate"/> should be preserved.</param>
        private void ReloadDisplayRates(bool preserveSelected = false)
        {
            this.loggingService.LogInfo($"PreserveSelected: {preserveSelected}");

            // Set filtering, if any, here
            var rates = this.rateDataService.GetRatesWithFilteringAndSorting(this.RateFilteringParameters, this.RateSortingParameters).ToList();

            // The best-rate lookup, the current selection and the first displayed rate are read
            // before UpdateDisplayedRates replaces the list, so the fallback still sees the
            // previous rows. The resulting rate is kept only for the no-items case, where it
            // becomes the postponed selection restored after a filter reset.
            var suitableRate = this.rateDataService?.GetMostSuitableRate(this.autoSelectedBestRate) ??
                               this.SelectedRate ?? // As a fallback keep current rate selected (not the first one in the list)
                               this.DisplayedRates.FirstOrDefault();

            var selectedRate = suitableRate;

            this.UpdateDisplayedRates(rates, preserveSelected ? this.SelectedRate : null);

            this.IsNoItemsBlockVisible = !rates.Any();
            this.SetNoItemsLink(this.rateDataService.GetNoItemsText(this.RateFilteringParameters));
            if (this.IsNoItemsBlockVisible)
            {
                this.PostponedFilterResetAction = this.GetRequiredActionType(this.RateFilteringParameters);
                this.PostponedSelectedRate = selectedRate;
            }
        }

        /// <summary>
        ///     Parses the message template.
        /// </summary>
        /// <param name="messageTemplate"></param>
        private void SetNoItemsLink(string messageTemplate)
        {
            this.loggingService.LogInfo($"messageTemplate: {messageTemplate}");

            // The template splits into text before the first '{', link text up to the last '}',
            // and text after it. For example, "NO RATES. {RESET} NOW" gives "NO RATES. ", "RESET"
            // and " NOW". When the template has no '{' or starts with one, the whole text becomes
            // the link. A null template throws here.
            int startIndex = messageTemplate.IndexOf('{') + 1;
            int endIndex = messageTemplate.LastIndexOf('}');
            if (startIndex > 1 && endIndex < messageTemplate.Length)
            {
                this.NoItemsTextStart = messageTemplate.Substring(0, startIndex - 1);
                this.NoItemsLinkText = messageTemplate.Substring(startIndex, endIndex - startIndex);
                this.NoItemsTextEnd = messageTemplate.Substring(endIndex + 1, messageTemplate.Length - endIndex - 1);
            }
            else
            {
                this.NoItemsLinkText = messageTemplate;
                this.NoItemsTextStart = string.Empty;
                this.NoItemsTextEnd = string.Empty;
            }
        }
        
        /// <summary>
        ///     Calls <see cref="Common.RangeObservableCollection{T}.Clear"/> and 
        ///     <see cref="Common.RangeObservableCollection{T}.AddRange"/> on the `<see cref="DisplayedRates"/>`
        ///     within the UI thread. If <paramref name="selectedRate"/> is not null, sets it as the 
        ///     `<see cref="SelectedRate"/>`.
        /// </summary>
        /// <param name="rates">Collection of rates.</param>
        /// <param name="selectedRate">Rate which should be set as the `<see cref="SelectedRate"/>`.</param>
        private void UpdateDisplayedRates(IEnumerable<IRateInfoDisplayModel> rates, IRateInfoDisplayModel selectedRate)
        {
            this.loggingService.LogInfo();

            Action update = () =>
            {
                this.ResetHotelsListScroll = false;
                // While a preserved rate is put back, RateSelected returns early so the rebuild
                // does not republish selection or count it again in analytics. The flag is cleared
                // before auto-selection runs, so selections made after that point are handled
                // normally.
                this.skipRateSelectionChangeHandling = selectedRate != null;
                this.ContainsNonRefundableRates = this.rateDataService.ContainsNonRefundableRates();

                this.DisplayedRates.Clear();
                this.DisplayedRates.AddRange(rates);

                // A null argument keeps the current SelectedRate reference, which may point to a
                // model that is no longer in the rebuilt list. The check at the end of this block
                // unselects it in that case.
                this.SelectedRate = selectedRate ?? this.SelectedRate;

                this.skipRateSelectionChangeHandling = false;

                // Auto-selection runs after the list is rebuilt so that line lookups see the new
                // rows. It runs before the preselected line is applied, so a pending preselection
                // always wins over the best-rate choice.
                this.AutoSelectMostSuitableRate(this.SelectedRate?.LineNumber);
                if (this.SortingChanged)
                {
                    this.SortingChanged = false;
                    this.ResetHotelsListScroll = true;
                }
                if (this.preselectRateLine != null)
                {
                    this.SelectRateByLine(this.preselectRateLine.Value);
                    this.preselectRateLine = null;
                }

                // Rates are matched by plan type, ignoring case, and not by reference. A selected
                // model that was replaced by an equal rate therefore stays selected, and the
                // selection is cleared only when no displayed rate carries that plan type. With an
                // empty list this always unselects.
                if (this.DisplayedRates.All(x => x.RatePlanType?.Equals(this.SelectedRate?.RatePlanType, StringComparison.InvariantCultureIgnoreCase) != true))
                {
                    // Unselect only when no displayed rate matches the selected one
                    this.UnselectRate();
                }
            };

            this.appDispatcherService.ExecuteOnUiThread(update, false);
        }

        /// <summary>
        ///     Clears and closes the rate view.
        /// </summary>
        private void ClearAndClose()
        {
            this.loggingService.LogInfo();

            this.IsVisible = false;
            this.IsTextSearchBtnPressed = false;
            this.DisplayedRates.Clear();
            this.rateDataService.ClearRates();
        }

        /// <summary>
        ///     Updates the rates when search criteria has changed.
        /// </summary>
        private void UpdateRatesOnTextChanged()
        {
            this.loggingService.LogInfo();

            this.appDispatcherService.Invoke(() =>
            {
                // This is necessary for preventing the same filtering when a user return back to searching mode without text typing
                this.RateFilteringParameters.IsNameSearchFilter = !string.IsNullOrWhiteSpace(this.RateFilteringParameters.NameSearchText);

                // Do filtering again only for all changes, except for deleting characters until search text becomes empty
                // This is necessary for preventing the same filtering when a user deletes the last character.
                if (this.IsTextSearchBtnPressed && this.RateFilteringParameters.IsNameSearchFilter)
                {
                    this.SetFiltering();
                }

                // Keep the close searching button visible while text is presented, otherwise hide it
                if (this.RateFilteringParameters.IsNameSearchFilter)
                {
                    this.IsTextSearchBtnPressed = true;
                }
                else if (this.IsTextSearchBtnPressed && !this.RateFilteringParameters.IsNameSearchFilter)
                {
                    this.IsTextSearchBtnPressed = false;
                }
            });
        }

        /// <summary>
        ///     Enables Shell after a delay to prevent ability to perform some search in a short
        ///     time interval when search panel is available in this time.
        /// </summary>
        private async Task EnableShellWithDelayToSkipUselessUiActions()
        {
            this.loggingService.LogInfo();

            await Tracker.TrackAsyncDependency(TrackingDependencyTypes.GUI.ToString(), "GUI: Intentional UI operation delay", async () =>
            {
                await Task.Delay(SearchKeystrokeTimeoutMilliseconds);
            });

            this.loggingService.LogInfo("DisableShellForInputEvent has been PublishOnUIThread");

            this.eventAggregator.PublishOnUIThread(new DisableShellForInputEvent(false, false));
        }
    }
}
