/*
 * Coordinates the main hotel window as a Caliburn.Micro screen. It holds the child view models the
 * view binds to and listens on the event aggregator for search, loading, selection, booking and
 * window events. Each event handler toggles a few shared flags: loading complete, terminal
 * enabled, hotel selected from list and rates area expanded. The view reads these flags to show
 * the busy overlay, the hotel list or the rates. Window-level effects leave through the
 * StateChanged, CloseShell and OpenSearchForm events. When the window closes, the layout is
 * written back through the state service.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;

using Caliburn.Micro;

using Fenvato.Controls.Enums;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Events.ViewModelEvents.ShellStateEvents;
using Fenvato.Controls.Services.CommandHandling.Worldspan.DirectCommand;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Controls.Services.MessageExchange;
using Fenvato.Core.Domain;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.Core.Tracking.Events;
using Fenvato.DataServices.NewSearchBookService.Book;
using Fenvato.DataServices.NewSearchBookService.Search;

namespace Fenvato.Controls.ViewModels
{
    /// <summary>
    /// Each IHandle&lt;T&gt; interface pairs with a Handle(T) method below. Once the constructor
    /// subscribes this instance, the aggregator delivers messages of those types to it.
    /// </summary>
    public class ShellViewModel
        : Screen,
            IHandle<BookingWindowCompleteBookingEvent>,
            IHandle<HotelLoadingCompletedEvent>,
            IHandle<HotelsUpdatedEvent>,
            IHandle<SetIsLoadingEvent>,
            IHandle<DisableShellForInputEvent>,
            IHandle<OpenTravelerInfoViewModelEvent>,
            IHandle<HotelsSearchStartedEvent>,
            IHandle<OpenSearchFormEvent>,
            IHandle<HotelsSearchByLocationRequestedEvent>,
            IHandle<TerminalHotelsLoadRequestedEvent>,
            IHandle<ActivateWindowEvent>,
            IHandle<HotelSelectedEvent>,
            IHandle<TravelerInformationWindowCloseEvent>,
            IHandle<SingleHotelFoundEvent>,
            IHandle<TravelerInformationWindowOpenEvent>
    {
        /// <summary>
        /// ShowAboutInfo picks between these two texts from the launch provider code.
        /// </summary>
        public const string SmartpointAboutText = "HOTEL RETAIL";
        public const string WorldspanAboutText = "HOTEL RETAIL WORLDSPAN";

        /// <summary>
        /// Injected services are kept for the object's lifetime and never replaced. The aggregator
        /// is used both to subscribe and to publish the close-shell and help events.
        /// </summary>
        private readonly IEventAggregator eventAggregator;
        private readonly ISearchService searchService;
        private readonly IBookingService bookingService;
        private readonly IHotelDataService hotelDataService;
        private readonly IDirectCommandService directCommandService;
        private readonly IMessageBusListenerService messageBusListenerService;
        private readonly ILaunchParametersService launchParametersService;
        private readonly IStatisticTrackingService statisticTrackingService;
        /// <summary>
        /// Supplies the initial and current layout state. The state properties below read it on
        /// every access instead of caching it, and HandleClosingShell saves through it.
        /// </summary>
        private readonly IHotelRetailStateService hotelRetailStateService;
        private readonly ILoggingService loggingService;

        /// <summary>
        /// Backing fields for the child view models, filled once by the constructor through the
        /// public properties.
        /// </summary>
        private AdvertisementViewModel advertisementViewModel;
        private TripAdvisorReviewsViewModel tripAdvisorReviewsViewModel;
        private TripQuotesViewModel tripQuotesViewModel;
        private RoomsAndMoreViewModel roomsAndMoreViewModel;
        private HotelsViewModel hotelsViewModel;
        private HotelDetailsInfoViewModel hotelDetailsInfoViewModel;
        private RateCodesSelectionViewModel rateCodesSelectionViewModel;
        private BookingViewModel bookingViewModel;
        private RatesViewModel ratesViewModel;
        private TerminalViewModel terminalViewModel;
        private TravelerInformationViewModel travelerInformationViewModel;
        private ScalingWarningViewModel scalingWarningViewModel;
        /// <summary>
        /// Flags bound by the view. isLoadingComplete also drives the computed IsOverlayVisible.
        /// </summary>
        private bool isTerminalEnabled;
        private bool isRatesVisible;
        private bool isLoadingComplete;
        private bool parentActivated;
        private bool isRatesAreaExpanded;
        private bool isAboutVisible;
        private string aboutText;
        private bool isHotelSelectedFromList;
        private bool isFirstLoad;
        private string currentReleaseVersionString;
        private bool isManuallyDragged;
        /// <summary>
        /// Only updated when hotel loading completes and a saved terminal or rate list height is
        /// positive.
        /// </summary>
        private int numberOfLoadedHotels;

        /// <summary>
        /// The constructor assigns all children and services before subscribing to the aggregator,
        /// so no handler can run while a field is still unset.
        /// </summary>
        public ShellViewModel(HotelsViewModel hotelsViewModel,
                                RatesViewModel ratesViewModel,
                                HotelDetailsInfoViewModel hotelDetailsInfoViewModel,
                                TerminalViewModel terminalViewModel,
                                TravelerInformationViewModel travelerInformationViewModel,
                                BookingViewModel bookingViewModel,
                                AdvertisementViewModel advertisementViewModel,
                                TripAdvisorReviewsViewModel tripAdvisorReviewsViewModel,
                                TripQuotesViewModel tripQuotesViewModel,
                                RoomsAndMoreViewModel roomsAndMoreViewModel,
                                RateCodesSelectionViewModel rateCodesSelectionViewModel,
                                ScalingWarningViewModel scalingWarningViewModel,
                                IEventAggregator eventAggregator,
                                ISearchService searchService,
                                IBookingService bookingService,
                                IHotelDataService hotelDataService,
                                IDirectCommandService directCommandService,
                                IMessageBusListenerService messageBusListenerService,
                                ILaunchParametersService launchParametersService,
                                IStatisticTrackingService statisticTrackingService,
                                IHotelRetailStateService hotelRetailStateService,
                                ILoggingService loggingService)
        {
            AdvertisementViewModel = advertisementViewModel;
            TripAdvisorReviewsViewModel = tripAdvisorReviewsViewModel;
            TripQuotesViewModel = tripQuotesViewModel;
            RoomsAndMoreViewModel = roomsAndMoreViewModel;

            this.eventAggregator = eventAggregator;
            this.searchService = searchService;
            this.bookingService = bookingService;
            this.hotelDataService = hotelDataService;
            this.directCommandService = directCommandService;
            this.searchService = searchService;
            this.launchParametersService = launchParametersService;
            this.statisticTrackingService = statisticTrackingService;

            HotelDetailsInfoViewModel = hotelDetailsInfoViewModel;
            RatesViewModel = ratesViewModel;
            BookingViewModel = bookingViewModel;
            TerminalViewModel = terminalViewModel;
            HotelsViewModel = hotelsViewModel;
            ScalingWarningViewModel = scalingWarningViewModel;
            TravelerInformationViewModel = travelerInformationViewModel;
            RateCodesSelectionViewModel = rateCodesSelectionViewModel;
            this.messageBusListenerService = messageBusListenerService;
            this.hotelRetailStateService = hotelRetailStateService;
            this.loggingService = loggingService;

            // The field already defaults to false, so the setter returns early without notifying.
            // The overlay therefore starts visible, because IsOverlayVisible is true while loading
            // is incomplete.
            IsLoadingComplete = false;
            IsFirstLoad = true;

            // Subscription comes last. From here on, every message type listed on the class is
            // routed to the matching Handle method.
            this.eventAggregator.Subscribe(this);

            CurrentReleaseVersionString =
                $"Release v.{Assembly.GetExecutingAssembly().GetName().Version}";
        }

        /// <summary>
        /// Raised only through OnStateChanged, for example with Minimized after a booking completes
        /// when the state does not ask to close.
        /// </summary>
        public event Action<ShellState> StateChanged;

        /// <summary>
        /// Raised by OnClose after the hotel data session has been ended.
        /// </summary>
        public event Action CloseShell;

        /// <summary>
        /// Raised by OnOpenSearchForm, which is also reached through OpenSearchFormEvent.
        /// </summary>
        public event Action OpenSearchForm;

        /// <summary>
        /// All child view model properties share one pattern: assigning the same instance skips the
        /// notification, so bindings refresh only when the instance really changes.
        /// </summary>
        public AdvertisementViewModel AdvertisementViewModel
        {
            get { return advertisementViewModel; }
            set
            {
                if (Equals(advertisementViewModel, value))
                {
                    return;
                }
                advertisementViewModel = value;
                NotifyOfPropertyChange(() => AdvertisementViewModel);
            }
        }

        public TripAdvisorReviewsViewModel TripAdvisorReviewsViewModel
        {
            get { return tripAdvisorReviewsViewModel; }
            set
            {
                if (Equals(tripAdvisorReviewsViewModel, value))
                {
                    return;
                }
                tripAdvisorReviewsViewModel = value;
                NotifyOfPropertyChange(() => TripAdvisorReviewsViewModel);
            }
        }

        public TripQuotesViewModel TripQuotesViewModel
        {
            get { return tripQuotesViewModel; }
            set
            {
                if (Equals(tripQuotesViewModel, value))
                {
                    return;
                }
                tripQuotesViewModel = value;
                NotifyOfPropertyChange(() => TripQuotesViewModel);
            }
        }

        public RoomsAndMoreViewModel RoomsAndMoreViewModel
        {
            get { return roomsAndMoreViewModel; }
            set
            {
                if (Equals(roomsAndMoreViewModel, value))
                {
                    return;
                }
                roomsAndMoreViewModel = value;
                NotifyOfPropertyChange(() => RoomsAndMoreViewModel);
            }
        }

        public HotelsViewModel HotelsViewModel
        {
            get { return hotelsViewModel; }
            set
            {
                if (Equals(hotelsViewModel, value))
                {
                    return;
                }
                hotelsViewModel = value;
                NotifyOfPropertyChange(() => HotelsViewModel);
            }
        }

        /// <summary>
        /// The private setter means only this class, in practice the constructor, can replace the
        /// details view model.
        /// </summary>
        public HotelDetailsInfoViewModel HotelDetailsInfoViewModel
        {
            get { return hotelDetailsInfoViewModel; }
            private set
            {
                if (Equals(hotelDetailsInfoViewModel, value))
                {
                    return;
                }
                hotelDetailsInfoViewModel = value;
                NotifyOfPropertyChange(() => HotelDetailsInfoViewModel);
            }
        }

        /// <summary>
        /// Also privately settable, so the rate code selection child is fixed after construction.
        /// </summary>
        public RateCodesSelectionViewModel RateCodesSelectionViewModel
        {
            get { return rateCodesSelectionViewModel; }
            private set
            {
                if (Equals(rateCodesSelectionViewModel, value))
                {
                    return;
                }
                rateCodesSelectionViewModel = value;
                NotifyOfPropertyChange(() => RateCodesSelectionViewModel);
            }
        }

        /// <summary>
        /// Swapping the booking view model also notifies IsOverlayVisible, because the overlay
        /// depends on the booking's IsBookingInProgress. A change inside the booking view model
        /// itself does not raise a notification here.
        /// </summary>
        public BookingViewModel BookingViewModel
        {
            get { return bookingViewModel; }
            set
            {
                if (Equals(bookingViewModel, value))
                {
                    return;
                }
                bookingViewModel = value;
                NotifyOfPropertyChange(() => IsOverlayVisible);
                NotifyOfPropertyChange(() => BookingViewModel);
            }
        }

        public RatesViewModel RatesViewModel
        {
            get { return ratesViewModel; }
            set
            {
                if (Equals(ratesViewModel, value))
                {
                    return;
                }
                ratesViewModel = value;
                NotifyOfPropertyChange(() => RatesViewModel);
            }
        }

        public TerminalViewModel TerminalViewModel
        {
            get { return terminalViewModel; }
            set
            {
                if (Equals(terminalViewModel, value))
                {
                    return;
                }
                terminalViewModel = value;
                NotifyOfPropertyChange(() => TerminalViewModel);
            }
        }

        public TravelerInformationViewModel TravelerInformationViewModel
        {
            get { return travelerInformationViewModel; }
            set
            {
                if (Equals(travelerInformationViewModel, value))
                {
                    return;
                }
                travelerInformationViewModel = value;
                NotifyOfPropertyChange(() => TravelerInformationViewModel);
            }
        }

        public ScalingWarningViewModel ScalingWarningViewModel
        {
            get { return scalingWarningViewModel; }
            set
            {
                if (Equals(scalingWarningViewModel, value))
                {
                    return;
                }
                scalingWarningViewModel = value;
                NotifyOfPropertyChange(() => ScalingWarningViewModel);
            }
        }

        /// <summary>
        /// Set false when a hotel search starts and back to true when hotel loading completes.
        /// </summary>
        public bool IsTerminalEnabled
        {
            get { return isTerminalEnabled; }
            set
            {
                if (Equals(isTerminalEnabled, value))
                {
                    return;
                }

                isTerminalEnabled = value;
                NotifyOfPropertyChange(() => IsTerminalEnabled);
            }
        }

        public bool IsRatesVisible
        {
            get { return isRatesVisible; }
            set
            {
                if (Equals(isRatesVisible, value))
                {
                    return;
                }
                isRatesVisible = value;
                NotifyOfPropertyChange(() => IsRatesVisible);
            }
        }

        /// <summary>
        /// Notifies IsOverlayVisible before itself, since the overlay is derived from this flag. It
        /// is set false by search starts, location searches, terminal loads and loading or disable
        /// events, and set true by loading-completed and hotels-updated events.
        /// </summary>
        public bool IsLoadingComplete
        {
            get { return isLoadingComplete; }
            set
            {
                if (Equals(isLoadingComplete, value))
                {
                    return;
                }
                isLoadingComplete = value;
                NotifyOfPropertyChange(() => IsOverlayVisible);
                NotifyOfPropertyChange(() => IsLoadingComplete);
            }
        }

        /// <summary>
        /// ActivateWindowEvent pulses this false then true, so a binding sees a change even when
        /// the value was already true.
        /// </summary>
        public bool ParentActivated
        {
            get { return parentActivated; }
            set
            {
                if (Equals(parentActivated, value))
                {
                    return;
                }

                parentActivated = value;
                NotifyOfPropertyChange(() => ParentActivated);
            }
        }

        /// <summary>
        /// Only written by the single-hotel handler: it is true when exactly one hotel is loaded.
        /// </summary>
        public bool IsRatesAreaExpanded
        {
            get { return isRatesAreaExpanded; }
            set
            {
                if (Equals(isRatesAreaExpanded, value))
                {
                    return;
                }
                isRatesAreaExpanded = value;
                NotifyOfPropertyChange(() => IsRatesAreaExpanded);
            }
        }

        public bool IsAboutVisible
        {
            get { return isAboutVisible; }
            set
            {
                if (Equals(isAboutVisible, value))
                {
                    return;
                }

                isAboutVisible = value;
                NotifyOfPropertyChange(() => IsAboutVisible);
            }
        }

        /// <summary>
        /// Compared ordinally, so only a text that differs in exact characters raises a
        /// notification.
        /// </summary>
        public string AboutText
        {
            get => aboutText;
            private set
            {
                if (string.Equals(aboutText, value, StringComparison.Ordinal))
                {
                    return;
                }
                aboutText = value;
                NotifyOfPropertyChange(() => AboutText);
            }
        }

        /// <summary>
        /// Tracks whether the user moved from the hotel list to a chosen hotel's rates. Selection
        /// and traveler-window events switch it on and off together with the hotel list visibility.
        /// </summary>
        public bool IsHotelSelectedFromList
        {
            get
            {
                return isHotelSelectedFromList;
            }
            set
            {
                if (Equals(isHotelSelectedFromList, value))
                {
                    return;
                }
                isHotelSelectedFromList = value;
                NotifyOfPropertyChange(() => IsHotelSelectedFromList);
            }
        }

        /// <summary>
        /// The overlay shows whenever loading is incomplete. Once loading is complete, it shows
        /// only while a booking is in progress; a null booking view model counts as no booking. For
        /// example, complete with IsBookingInProgress true shows it, and complete with a null
        /// booking hides it.
        /// </summary>
        public bool IsOverlayVisible => IsLoadingComplete ? BookingViewModel?.IsBookingInProgress ?? false : true;

        /// <summary>
        /// Pass-through to the state service, read fresh each time.
        /// </summary>
        public HotelRetailState InitialState => hotelRetailStateService.InitialState;

        public HotelRetailState CurrentState => hotelRetailStateService.CurrentState;

        /// <summary>
        /// Looks up the main window entry by its fixed key in the current state's window states on
        /// every read.
        /// </summary>
        public HotelRetailWindowState CurrentWindowState => hotelRetailStateService.CurrentState.WindowStates["MainWindowState"];

        /// <summary>
        /// Set true by the constructor; nothing else in this class changes it.
        /// </summary>
        public bool IsFirstLoad
        {
            get { return isFirstLoad; }
            set
            {
                if (Equals(isFirstLoad, value))
                {
                    return;
                }
                isFirstLoad = value;
                NotifyOfPropertyChange(() => IsFirstLoad);
            }
        }

        /// <summary>
        /// Filled once in the constructor from the assembly version and compared ordinally on
        /// change.
        /// </summary>
        public string CurrentReleaseVersionString
        {
            get { return currentReleaseVersionString; }
            set
            {
                if (string.Equals(currentReleaseVersionString, value, StringComparison.Ordinal))
                {
                    return;
                }
                currentReleaseVersionString = value;
                NotifyOfPropertyChange(() => CurrentReleaseVersionString);
            }
        }

        /// <summary>
        /// Copied into the saved state on close. While false, the closing handler restores the
        /// initial terminal and rate list heights.
        /// </summary>
        public bool IsManuallyDragged
        {
            get => isManuallyDragged;
            set
            {
                if (Equals(isManuallyDragged, value))
                {
                    return;
                }
                isManuallyDragged = value;
                NotifyOfPropertyChange(() => IsManuallyDragged);
            }
        }

        /// <summary>
        /// Mirrors the data service's loaded hotel count, but only when the completion handler
        /// decides to update it.
        /// </summary>
        public int NumberOfLoadedHotels
        {
            get => numberOfLoadedHotels;
            set
            {
                if (Equals(numberOfLoadedHotels, value))
                {
                    return;
                }
                numberOfLoadedHotels = value;
                NotifyOfPropertyChange(() => NumberOfLoadedHotels);
            }
        }

        /// <summary>
        /// Initializes the search, booking and direct command providers, then starts the message
        /// bus listener. The null-conditional calls skip the scaling check and the booking defaults
        /// if those children are absent.
        /// </summary>
        public void InitProviders()
        {
            loggingService.LogInfo();

            searchService.InitProviders();
            bookingService.InitProviders();
            directCommandService.InitProviders();
            messageBusListenerService.Init();
            ScalingWarningViewModel?.CheckScaling();
            BookingViewModel?.InitDefaultData();
        }

        /// <summary>
        /// Resets the UI for a new session: closes rates, clears hotel results and the terminal,
        /// cancels running searches and ends the data session.
        /// </summary>
        public void ClearSession()
        {
            loggingService.LogInfo();

            RatesViewModel.Close();
            HotelsViewModel.ClearSearchResultData(true, true, true);
            TerminalViewModel.ClearTerminalWindow();
            searchService.CancelOperations();

            hotelDataService.EndCurrentSession();

            // Parameters may be null before any search. When they exist, only the address part is
            // dropped and the rest of the search criteria are kept.
            if (searchService.CurrentSearchParameters != null)
            {
                searchService.CurrentSearchParameters.HotelAddressParameters = null;
            }
        }

        /// <summary>
        /// When the current state asks to close after booking, OnClose ends the session and raises
        /// CloseShell; otherwise the window is minimized through StateChanged.
        /// </summary>
        public void Handle(BookingWindowCompleteBookingEvent message)
        {
            loggingService.LogInfo(nameof(BookingWindowCompleteBookingEvent));
            if (CurrentState.CloseAfterBooking)
            {
                OnClose();
                return;
            }
            OnStateChanged(ShellState.Minimized);
        }

        /// <summary>
        /// Inverts the flag: IsLoading true makes IsLoadingComplete false, which shows the overlay.
        /// </summary>
        public void Handle(SetIsLoadingEvent message)
        {
            loggingService.LogInfo(nameof(SetIsLoadingEvent));
            IsLoadingComplete = !message.IsLoading;
        }

        /// <summary>
        /// Input is blocked by reusing the loading overlay: Disabled true shows it and Disabled
        /// false hides it.
        /// </summary>
        public void Handle(DisableShellForInputEvent message)
        {
            loggingService.LogInfo(nameof(DisableShellForInputEvent));
            IsLoadingComplete = !message.Disabled;
        }

        /// <summary>
        /// Expands the rates area only for exactly one loaded hotel. Counts of zero or two or more
        /// collapse it.
        /// </summary>
        public void Handle(SingleHotelFoundEvent evt)
        {
            loggingService.LogInfo(nameof(SingleHotelFoundEvent));
            IsRatesAreaExpanded = hotelDataService.LoadedHotelsCount == 1;
        }

        /// <summary>
        /// Ends the data session before raising CloseShell, so the session ends even when nothing
        /// subscribes to the event.
        /// </summary>
        public void OnClose()
        {
            loggingService.LogInfo();

            hotelDataService.EndCurrentSession();
            CloseShell?.Invoke();
        }

        /// <summary>
        /// Only logs and forwards to subscribers; with no subscriber nothing happens.
        /// </summary>
        public void OnOpenSearchForm()
        {
            loggingService.LogInfo();
            OpenSearchForm?.Invoke();
        }

        /// <summary>
        /// Logs the requested state and forwards it to StateChanged subscribers.
        /// </summary>
        public void OnStateChanged(ShellState shellState)
        {
            loggingService.LogInfo($"shellState: {shellState}");
            StateChanged?.Invoke(shellState);
        }

        /// <summary>
        /// The hotel count is copied only when hotels were loaded, a current state exists and it
        /// has a positive terminal or rate list height. For example, 5 hotels with TerminalHeight 0
        /// and RateListHeight 120 sets it to 5, while both heights at 0 leave it unchanged.
        /// </summary>
        public void Handle(HotelLoadingCompletedEvent message)
        {
            loggingService.LogInfo(nameof(HotelLoadingCompletedEvent));
            if (hotelDataService.LoadedHotelsCount > 0 && CurrentState != null)
            {
                if (CurrentState.TerminalHeight > 0 || CurrentState.RateListHeight > 0)
                {
                    NumberOfLoadedHotels = hotelDataService.LoadedHotelsCount;
                }
            }

            // Loading and terminal input are re-enabled in every case, including when no hotels
            // were loaded.
            IsLoadingComplete = true;
            IsTerminalEnabled = true;
        }

        /// <summary>
        /// Clears the overlay first. When the condition holds, such as a selected hotel whose
        /// CanShowRates is true, the hotel list is hidden and the hotel is marked as selected. A
        /// null selected hotel counts as false.
        /// </summary>
        public void Handle(HotelsUpdatedEvent message)
        {
            loggingService.LogInfo(nameof(HotelsUpdatedEvent));
            IsLoadingComplete = true;
            if (TripQuotesViewModel?.TripQuotes?.Count < 0 || (HotelsViewModel.SelectedHotel?.CanShowRates ?? false))
            {
                IsHotelSelectedFromList = true;
                HotelsViewModel.IsHotelListVisible = false;
            }
        }

        /// <summary>
        /// Returns early only when CanShowRates is explicitly false. With no selected hotel, the
        /// comparison of null to false fails, so the list is still hidden.
        /// </summary>
        public void Handle(HotelSelectedEvent message)
        {
            loggingService.LogInfo(nameof(HotelSelectedEvent));
            if (HotelsViewModel.SelectedHotel?.CanShowRates == false)
            {
                return;
            }
            IsHotelSelectedFromList = true;
            HotelsViewModel.IsHotelListVisible = false;
        }

        /// <summary>
        /// The hotel list always becomes visible again. The selected flag follows whether the
        /// window was closed from the traveler window itself.
        /// </summary>
        public void Handle(TravelerInformationWindowCloseEvent message)
        {
            loggingService.LogInfo(nameof(TravelerInformationWindowCloseEvent));
            if (message.IsClosedFromTravelerWindow)
            {
                IsHotelSelectedFromList = true;
            }
            else
            {
                IsHotelSelectedFromList = false;
            }
            HotelsViewModel.IsHotelListVisible = true;
        }

        /// <summary>
        /// The traveler window opens only while rates are visible. SetResult tells the publisher
        /// whether it was opened. On success the hotel list returns and the selection flag clears.
        /// </summary>
        public void Handle(OpenTravelerInfoViewModelEvent message)
        {
            loggingService.LogInfo($"OpenTravelerInfoViewModelEvent. Command: {message.Command}");
            if (RatesViewModel.IsVisible)
            {
                TravelerInformationViewModel.Open(message.Command);
                message.SetResult(true);
                HotelsViewModel.IsHotelListVisible = true;
                IsHotelSelectedFromList = false;
            }
            else
            {
                message.SetResult(false);
            }
        }

        /// <summary>
        /// Shows the overlay and locks the terminal until HotelLoadingCompletedEvent re-enables
        /// both.
        /// </summary>
        public void Handle(HotelsSearchStartedEvent message)
        {
            loggingService.LogInfo(nameof(HotelsSearchStartedEvent));
            IsLoadingComplete = false;
            IsTerminalEnabled = false;
        }

        public void Handle(OpenSearchFormEvent message)
        {
            loggingService.LogInfo(nameof(OpenSearchFormEvent));
            OnOpenSearchForm();
        }

        /// <summary>
        /// Only the overlay is raised here; terminal enablement is left as it is.
        /// </summary>
        public void Handle(HotelsSearchByLocationRequestedEvent message)
        {
            loggingService.LogInfo(nameof(HotelsSearchByLocationRequestedEvent));
            IsLoadingComplete = false;
        }

        /// <summary>
        /// Same as a location search: the overlay shows and the terminal flag is not changed.
        /// </summary>
        public void Handle(TerminalHotelsLoadRequestedEvent message)
        {
            loggingService.LogInfo(nameof(TerminalHotelsLoadRequestedEvent));
            IsLoadingComplete = false;
        }

        /// <summary>
        /// Setting false then true forces two change notifications, so a trigger bound to true
        /// fires again even if it was already true.
        /// </summary>
        public void Handle(ActivateWindowEvent message)
        {
            loggingService.LogInfo(nameof(ActivateWindowEvent));
            ParentActivated = false;
            ParentActivated = true;
        }

        /// <summary>
        /// Handles the window's Closing event. It publishes CloseShellEvent, hides the reviews
        /// dialog and then saves the layout, but only if the sender window has a native handle.
        /// </summary>
        public void HandleClosingShell(object sender, CancelEventArgs args)
        {
            loggingService.LogInfo();

            loggingService.LogInfo("CloseShellEvent has been PublishOnUIThread");
            eventAggregator.PublishOnUIThread(new CloseShellEvent());
            CloseDialogWindows();
            if (new WindowInteropHelper(sender as Window).Handle != IntPtr.Zero)
            {
                hotelRetailStateService.CurrentState.IsManuallyDragged = IsManuallyDragged;
                // Without a manual drag, the saved heights revert to the initial ones. For
                // example, an initial terminal height of 300 is saved even if the window was left
                // at 450.
                if (!IsManuallyDragged)
                {
                    hotelRetailStateService.CurrentState.TerminalHeight = hotelRetailStateService.InitialState.TerminalHeight;
                    hotelRetailStateService.CurrentState.RateListHeight = hotelRetailStateService.InitialState.RateListHeight;
                }

                hotelRetailStateService.SaveMainWindowCurrentState();
            }
        }

        /// <summary>
        /// A provider code equal to "1P" selects the second constant; any other value, null
        /// included, selects the first. The about panel is shown afterwards.
        /// </summary>
        public void ShowAboutInfo()
        {
            loggingService.LogInfo();
            AboutText = launchParametersService.LaunchParameters.GdsProvider == "1P" ? WorldspanAboutText : SmartpointAboutText;
            IsAboutVisible = true;
        }

        /// <summary>
        /// Only publishes the help event; another handler is responsible for opening the
        /// documentation.
        /// </summary>
        public void ShowHelpDocumentation()
        {
            eventAggregator.PublishOnUIThread(new HelpDocumentOpenEvent());
        }

        /// <summary>
        /// Hides the about panel; AboutText keeps its last value.
        /// </summary>
        public void CloseAboutInfo()
        {
            loggingService.LogInfo();
            IsAboutVisible = false;
        }

        /// <summary>
        /// Caliburn runs this on first activation, so system info is tracked once per
        /// initialization, after the base logic.
        /// </summary>
        protected override void OnInitialize()
        {
            loggingService.LogInfo();
            base.OnInitialize();
            TrackSystemInfo();
        }

        /// <summary>
        /// Rechecks display scaling once the view exists. Unlike InitProviders, this call does not
        /// guard against a null child.
        /// </summary>
        protected override void OnViewLoaded(object view)
        {
            loggingService.LogInfo();
            base.OnViewLoaded(view);
            ScalingWarningViewModel.CheckScaling();
        }

        /// <summary>
        /// Hides the reviews dialog so it does not outlive the shell.
        /// </summary>
        private void CloseDialogWindows()
        {
            loggingService.LogInfo();

            TripAdvisorReviewsViewModel.IsVisible = false;
        }

        /// <summary>
        /// Sends a tracking event with the launch provider code and the current search parameters,
        /// which may still be null at this point.
        /// </summary>
        private void TrackSystemInfo()
        {
            loggingService.LogInfo();

            var systemInfoTracking = new SystemInfoEventTracking(launchParametersService.LaunchParameters.GdsProvider)
                                          { SearchParameters = searchService.CurrentSearchParameters };
            statisticTrackingService.TrackEvent(systemInfoTracking);
        }

        /// <summary>
        /// Opening the traveler window clears the selected-from-list flag; closing it sets the flag
        /// again depending on where it was closed.
        /// </summary>
        public void Handle(TravelerInformationWindowOpenEvent message)
        {
            loggingService.LogInfo(nameof(TravelerInformationWindowOpenEvent));
            IsHotelSelectedFromList = false;
        }
    }
}
