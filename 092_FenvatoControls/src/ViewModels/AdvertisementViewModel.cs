/*
 * Fetches hotel advertisements for the current search and exposes them to a view for display,
 * stepping between ads, and a full-size pop-up. The constructor subscribes to the event
 * aggregator. A parsed-parameters event, and some loading-completed events, run GetAdvertisement
 * on a dispatched task under a shared lock. GetAdvertisement builds a request from user settings
 * and the current search parameters, filters the response into AdvertisementList and then decides
 * visibility. Selection and search events only toggle visibility or close the pop-up. Clicking an
 * ad loads full-size content into PopUpAds, and RunNewSearch turns that content into a new search
 * request.
 */
namespace Fenvato.Controls.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using Caliburn.Micro;
    using Core.Domain.Advertisement;
    using Core.Interfaces;
    using Core.Services;
    using Core.Services.Interfaces;
    using Core.Tracking;
    using Core.Tracking.Events;
    using DataServices.Helper;
    using DataServices.NewSearchBookService.Book;
    using DataServices.NewSearchBookService.Search;
    using Events;
    using Events.ViewModelEvents;
    using Services.ApplicationDispatcher;
    using static Fenvato.Tracking.Telemetry;

    public class AdvertisementViewModel :
        IHandle<HotelsSearchParametersParsedEvent>,
        IHandle<HotelSelectedEvent>,
        IHandle<TerminalInputEvent>,
        IHandle<HotelUnselectedEvent>,
        IHandle<HotelLoadingCompletedEvent>,
        IHandle<HotelsSearchByLocationRequestedEvent>,
        IHandle<TerminalHotelsLoadRequestedEvent>,
        IHandle<HotelsSearchStartedEvent>,
        IDisposable,
        INotifyPropertyChanged
    {
        /// <summary>
        /// Upper bound on TeaserCount in GetAdvertisement, applied through Math.Min whatever
        /// MaximumAdvertisementCount the view sets.
        /// </summary>
        private const int AdvertisementCountLimit = 4;
        private const int RotationDelayMilliseconds = 7000;
        /// <summary>
        /// Added to the ads container height before it is published in AdsSizeChangedEvent by
        /// SetAdvertisementPadding.
        /// </summary>
        private const int PaddingInternalControlDelta = 59;

        private readonly IEventAggregator eventAggregator;
        private readonly ISearchService searchService;
        private readonly IBookingService bookingService;
        private readonly IAdvertisementClient advertisementClient;
        private readonly IStatisticTrackingService statisticTrackingService;
        private readonly IApplicationDispatcherService applicationDispatcherService;
        private readonly ILocationDescriptionService locationDescriptionService;
        private readonly ILoggingService loggingService;
        /// <summary>
        /// Lock shared by the two dispatched handlers so their GetAdvertisement calls and the
        /// wasLoadedOnSearchStart check don't interleave.
        /// </summary>
        private readonly object sync = new object();

        /// <summary>
        /// Replaced on every StartRotation call; StopRotation and Dispose act only on the latest
        /// instance.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Set true once any GetAdvertisement call gets past its input checks, even when the fetch
        /// failed. Set false when settings or a city code are missing. While true,
        /// loading-completed events of type More or unknown types don't fetch again.
        /// </summary>
        private bool wasLoadedOnSearchStart;

        private List<HotelAd> advertisementList;
        private FullSizeHotelAd popUpAds;
        private bool isVisible;
        private bool popUpVisible;
        private bool popUpActionable;
        private double availableHeight;
        private double availableWidth;
        private int maximumAdvertisementCount;
        private int visibleAdvertisementCount;
        private int? visibleAdvertisementIndex;
        private HotelAd selectedAd;

        public event PropertyChangedEventHandler PropertyChanged;

        public AdvertisementViewModel(
            IEventAggregator eventAggregator,
            ISearchService searchService,
            IBookingService bookingService,
            IAdvertisementClient advertisementClient,
            IStatisticTrackingService statisticTrackingService,
            IApplicationDispatcherService applicationDispatcherService,
            ILaunchParametersService launchParametersService,
            ILocationDescriptionService locationDescriptionService,
            ILoggingService loggingService
            )
        {
            this.eventAggregator = eventAggregator;
            this.searchService = searchService;
            this.bookingService = bookingService;
            this.advertisementClient = advertisementClient;
            this.statisticTrackingService = statisticTrackingService;
            this.applicationDispatcherService = applicationDispatcherService;
            this.locationDescriptionService = locationDescriptionService;
            this.loggingService = loggingService;

            // Registers this instance for every IHandle<T> it implements, so the Handle methods
            // below run when those events are published.
            this.eventAggregator.Subscribe(this);
        }

        public List<HotelAd> AdvertisementList
        {
            get
            {
                return this.advertisementList;
            }
            set
            {
                // Compares by reference, so assigning a new list with the same items still raises
                // notifications.
                if (this.advertisementList == value)
                {
                    return;
                }

                this.advertisementList = value;
                // AllAdvertisementItemsAreVisible is derived from this list, so bindings to it
                // must be told it changed too.
                this.OnPropertyChanged(nameof(this.AllAdvertisementItemsAreVisible));
                this.OnPropertyChanged();
            }
        }

        public FullSizeHotelAd PopUpAds
        {
            get
            {
                return this.popUpAds;
            }

            set
            {
                if (this.popUpAds == value)
                {
                    return;
                }

                this.popUpAds = value;
                this.OnPropertyChanged();
            }
        }

        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }

            set
            {
                // Each setter returns early when the value is unchanged, so PropertyChanged fires
                // only on a real change.
                if (object.Equals(this.isVisible, value))
                {
                    return;
                }

                this.isVisible = value;
                this.OnPropertyChanged();
            }
        }

        public bool PopUpVisible
        {
            get
            {
                return this.popUpVisible;
            }

            set
            {
                if (object.Equals(this.popUpVisible, value))
                {
                    return;
                }

                this.popUpVisible = value;
                this.OnPropertyChanged();
            }
        }

        public bool PopUpActionable
        {
            get
            {
                return this.popUpActionable;
            }

            set
            {
                if (object.Equals(this.popUpActionable, value))
                {
                    return;
                }

                this.popUpActionable = value;
                this.OnPropertyChanged();
            }
        }

        public double AvailableHeight
        {
            get
            {
                return this.availableHeight;
            }

            set
            {
                if (object.Equals(this.availableHeight, value))
                {
                    return;
                }

                this.availableHeight = value;
                this.OnPropertyChanged();
            }
        }

        public double AvailableWidth
        {
            get
            {
                return this.availableWidth;
            }

            set
            {
                if (object.Equals(this.availableWidth, value))
                {
                    return;
                }

                this.availableWidth = value;
                this.OnPropertyChanged();
            }
        }

        public int MaximumAdvertisementCount
        {
            get
            {
                return this.maximumAdvertisementCount;
            }

            set
            {
                if (object.Equals(this.maximumAdvertisementCount, value))
                {
                    return;
                }

                this.maximumAdvertisementCount = value;
                this.OnPropertyChanged();
            }
        }

        public int VisibleAdvertisementCount
        {
            get
            {
                return this.visibleAdvertisementCount;
            }

            set
            {
                if (object.Equals(this.visibleAdvertisementCount, value))
                {
                    return;
                }

                this.visibleAdvertisementCount = value;
                // Also notifies the derived flag, which compares this count with the list size.
                this.OnPropertyChanged(nameof(this.AllAdvertisementItemsAreVisible));
                this.OnPropertyChanged();
            }
        }

        public int? VisibleAdvertisementIndex
        {
            get
            {
                return this.visibleAdvertisementIndex;
            }

            set
            {
                // Nullable comparison: assigning null over a value, or a value over null, counts
                // as a change.
                if (this.visibleAdvertisementIndex == value)
                {
                    return;
                }

                this.visibleAdvertisementIndex = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// True when there is no list or the view reports every ad as shown. For example, 3 ads
        /// with 2 visible gives false, and only then does StartRotation schedule a step.
        /// </summary>
        public bool AllAdvertisementItemsAreVisible => this.AdvertisementList == null || this.VisibleAdvertisementCount == this.AdvertisementList?.Count;

        public HotelAd SelectedAd
        {
            get
            {
                return this.selectedAd;
            }

            set
            {
                if (this.selectedAd == value)
                {
                    return;
                }

                this.selectedAd = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Async void, so callers can't await it and exceptions escaping the try block aren't
        /// observed by the caller. The click-tracking object captures the search parameters as they
        /// are before the fetch starts.
        /// </summary>
        public async void PopUp(HotelAd hotelAd)
        {
            this.loggingService.LogInfo(null, hotelAd);

            var adsClickTracking = new AdvertisementClickEventTracking()
            {
                SearchParameters = this.searchService.CurrentSearchParameters,
                LocationDescriptionService = this.locationDescriptionService,
                AdvertisementId = hotelAd.Id
            };
            // The click counter goes up before the fetch, so it counts failed fetches as well.
            AnalyticHelper.Analytic.AdsClick++;

            try
            {
                this.PopUpAds = await this.advertisementClient.GetFullSizeAd(hotelAd, CancellationToken.None);
            }
            catch (Exception exception)
            {
                // An AggregateException is tracked by its first inner exception to report the real
                // cause, while the full exception is logged.
                var agg = exception as AggregateException;
                Tracker.TrackError(agg?.InnerException ?? exception, nameof(AdvertisementViewModel));
                this.loggingService.LogError(exception);
                this.PopUpAds = null;
            }

            // Runs after a failed fetch too, with PopUpAds cleared so no earlier hotel's content
            // is shown.
            this.SelectedAd = hotelAd;
            // The pop-up offers a follow-up search only when the content has a non-blank property
            // id or chain code. With a null PopUpAds both checks see null and the result is false.
            this.PopUpActionable = !string.IsNullOrWhiteSpace(this.PopUpAds?.PropertyId) || !string.IsNullOrWhiteSpace(this.PopUpAds?.ChainCode);
            this.PopUpVisible = true;
            this.statisticTrackingService.TrackEvent(adsClickTracking);
        }

        public void ShowPreviousAdvertisement()
        {
            this.loggingService.LogInfo();

            // Going back from index 0 wraps to the last ad. With no list, Count - 1 is null and
            // the ?? yields 0.
            if (this.VisibleAdvertisementIndex == 0)
            {
                this.VisibleAdvertisementIndex = this.AdvertisementList?.Count - 1 ?? 0;
                return;
            }

            // A null index stays null, because nullable arithmetic on null gives null.
            this.VisibleAdvertisementIndex = this.VisibleAdvertisementIndex - 1;
        }

        public void SetAvailableSize(FrameworkElement placeholder)
        {
            // Reads the element's rendered size, so it gives zeros if called before layout has
            // run.
            this.loggingService.LogInfo($"ActualHeight: {placeholder.ActualHeight}; ActualWidth: {placeholder.ActualWidth}");
            this.AvailableHeight = placeholder.ActualHeight;
            this.AvailableWidth = placeholder.ActualWidth;
        }

        public void AvailableSizeChanged(SizeChangedEventArgs eventArgs)
        {
            // Only the dimensions that actually changed are copied, which avoids needless
            // notifications for the other one.
            if (eventArgs.HeightChanged)
            {
                this.loggingService.LogInfo($"HeightChanged: {eventArgs.NewSize.Height};");
                this.AvailableHeight = eventArgs.NewSize.Height;
            }

            if (eventArgs.WidthChanged)
            {
                this.loggingService.LogInfo($"WidthChanged: {eventArgs.NewSize.Width};");
                this.AvailableWidth = eventArgs.NewSize.Width;
            }
        }

        public void ShowNextAdvertisement()
        {
            // With a null list, Count - 1 is null and equals a null index, so the index resets to
            // 0. With a list, the last index wraps to 0, and a null index stays null after + 1.
            if (this.VisibleAdvertisementIndex == this.AdvertisementList?.Count - 1)
            {
                this.VisibleAdvertisementIndex = 0;
            }
            else
            {
                this.VisibleAdvertisementIndex = this.VisibleAdvertisementIndex + 1;
            }

            this.loggingService.LogInfo($"Index: {this.VisibleAdvertisementIndex}");
        }

        public void RunNewSearch()
        {
            this.loggingService.LogInfo();

            // PopUpAds is read before ClosePopUp runs. The event carries nulls when no full-size
            // content was loaded.
            var hotelAd = this.PopUpAds;

            this.loggingService.LogInfo("AdvertisementSearchRequestedEvent has been PublishOnUIThread");
            this.eventAggregator.PublishOnUIThread(
                new AdvertisementSearchRequestedEvent(
                    hotelAd?.PropertyId,
                    hotelAd?.ChainCode,
                    hotelAd?.Location)
                );

            // Only PopUpVisible is cleared, so PopUpAds still holds the last content after
            // closing.
            this.ClosePopUp();
        }

        public void StartRotation()
        {
            // Cancels any pending step first, so repeated calls never leave two delayed steps
            // queued.
            this.StopRotation();

            this.loggingService.LogInfo();
            this.cancellationTokenSource = new CancellationTokenSource();
            try
            {
                if (!this.AllAdvertisementItemsAreVisible)
                {
                    // Schedules one backward step after 7000 ms; the step is skipped if the token
                    // is cancelled first. Nothing here re-arms the delay, so a further step needs
                    // another StartRotation call. The continuation runs on a thread-pool thread,
                    // not the UI thread.
                    Task.Delay(RotationDelayMilliseconds, this.cancellationTokenSource.Token).ContinueWith(
                        task => { this.ShowPreviousAdvertisement(); }, this.cancellationTokenSource.Token);
                }
            }
            catch (Exception exception)
            {
                this.loggingService.LogError(exception);
            }
        }

        public void StopRotation()
        {
            this.loggingService.LogInfo();
            // Cancel makes the pending delay, and with it the step, never run.
            this.cancellationTokenSource?.Cancel();
        }

        public void ClosePopUp()
        {
            this.loggingService.LogInfo();
            this.PopUpVisible = false;
        }

        public void Handle(HotelsSearchParametersParsedEvent message)
        {
            this.loggingService.LogInfo("HotelsSearchParametersParsedEvent");
            // The fetch runs on a new dispatched task, so the event publisher is not held up by
            // the network call.
            this.applicationDispatcherService.RunNewTask(() =>
            {
                lock (this.sync)
                {
                    // GetAdvertisement is async void, so the lock covers only its synchronous part
                    // up to the first await. The rest of the fetch runs after the lock has been
                    // released.
                    this.GetAdvertisement();
                }
            });
        }

        public void Handle(HotelLoadingCompletedEvent message)
        {
            this.loggingService.LogInfo($"HotelLoadingCompletedEvent with {message.HotelsRequestType}");
            this.applicationDispatcherService.RunNewTask(() =>
            {
                lock (this.sync)
                {
                    switch (message.HotelsRequestType)
                    {
                        // These request types always fall through to the fetch check, whether or
                        // not ads were already loaded.
                        case Enums.LoadHotelsRequestType.Nearby:
                        case Enums.LoadHotelsRequestType.Location:
                        case Enums.LoadHotelsRequestType.SimilarNames:
                            break;
                        case Enums.LoadHotelsRequestType.More:
                        default:
                            // More and unknown request types skip fetching once ads have been
                            // loaded for this search.
                            if (this.wasLoadedOnSearchStart)
                            {
                                return;
                            }

                            break;
                    }

                    // Fetches only while the ads are hidden, and not when exactly one hotel is
                    // loaded. A null search service or hotel list passes the check, since null
                    // differs from 1.
                    if (!this.IsVisible && this.searchService?.LoadedHotels?.Count != 1)
                    {
                        this.GetAdvertisement();
                    }
                }
            });
        }

        public void Handle(HotelSelectedEvent message)
        {
            this.loggingService.LogInfo($"HotelSelectedEvent with Hotel Id {message.HotelIdentifier}");
            // Ads may show only when the event carries no hotel identifier, which is treated as no
            // hotel being selected.
            this.SetVisibility(message.HotelIdentifier == null);
        }

        public void Handle(HotelUnselectedEvent message)
        {
            this.loggingService.LogInfo("HotelUnselectedEvent");
            this.SetVisibility(true);
        }

        public void Handle(HotelsSearchByLocationRequestedEvent message)
        {
            this.loggingService.LogInfo("HotelsSearchByLocationRequestedEvent");
            // Both the location search and the terminal load requests hide the ads. They stay
            // hidden until a later event calls SetVisibility(true) or a fetch completes with
            // results.
            this.SetVisibility(false);
        }

        public void Handle(TerminalHotelsLoadRequestedEvent message)
        {
            this.loggingService.LogInfo("TerminalHotelsLoadRequestedEvent");
            this.SetVisibility(false);
        }

        public void Handle(TerminalInputEvent message)
        {
            this.loggingService.LogInfo("TerminalInputEvent");
            this.ClosePopUp();
        }

        public void Handle(HotelsSearchStartedEvent message)
        {
            this.loggingService.LogInfo("HotelsSearchStartedEvent");
            this.ClosePopUp();
        }

        public async void GetAdvertisement()
        {
            this.loggingService.LogInfo();

            // The city code falls back to the airport code. Without user settings or either code,
            // no request is made and the ads are hidden.
            IUserSettings userSettings = this.bookingService?.GetUserSettings();
            string destinationCityCode = this.searchService.CurrentSearchParameters?.HotelAddressParameters?.CityCode ?? this.searchService.CurrentSearchParameters?.Airport;
            if (userSettings == null || string.IsNullOrEmpty(destinationCityCode))
            {
                this.wasLoadedOnSearchStart = false;
                this.SetVisibility(false);
                return;
            }

            HotelAdsRequest advertisementRequest = new HotelAdsRequest
            {
                DepPickDate = this.searchService.CurrentSearchParameters.CheckinDate,
                DesCity = destinationCityCode,
                PccCode = userSettings.PccCode,
                PosCity = userSettings.PccCityCode,
                PosCountry = userSettings.PccCountryCode,
                PosIata = userSettings.TravelAgentIata,
                PromoDate = this.searchService.CurrentSearchParameters.CheckinDate,
                ProviderCode = userSettings.ProviderCode,
                RetDropDate = this.searchService.CurrentSearchParameters.CheckoutDate,
                TeaserCount = Math.Min(this.MaximumAdvertisementCount, AdvertisementCountLimit)
            };

            if (advertisementRequest.TeaserCount == 3)
            {
                // Two fullsize ads and one teaser don't fit on the screen well in case of 1024 * 768
                advertisementRequest.TeaserCount = 2;
            }

            HotelAdsResponse adsResult = null;
            try
            {
                // On failure adsResult stays null, so the list becomes null below and the
                // empty-result path runs.
                adsResult = await this.advertisementClient.GetAds(advertisementRequest, CancellationToken.None);
            }
            catch (Exception exception)
            {
                var agg = exception as AggregateException;
                Tracker.TrackError(agg?.InnerException ?? exception, nameof(AdvertisementViewModel));
                this.loggingService.LogError(exception);
            }

            // Keeps only ads whose image data is longer than 807 and reverses the order the
            // service returned them in. A null response, a null Ads collection or a null Image
            // drops out without throwing.
            this.AdvertisementList = adsResult?.Ads?.Where(t => t.Image?.Length > 807).Reverse().ToList();
            this.wasLoadedOnSearchStart = true;
            // Covers both a null and an empty list. A zero size is published so the layout can
            // drop the space reserved for ads, and visibility is left as it is.
            if (!(this.AdvertisementList?.Count > 0))
            {
                this.loggingService.LogInfo("AdsSizeChangedEvent has been PublishOnUIThread");
                this.eventAggregator.PublishOnUIThread(new AdsSizeChangedEvent(0));
                return;
            }

            this.SetVisibility(true);
        }

        public void SetVisibility(bool canBeShown)
        {
            // Showing requires a non-empty list as well as permission. For example,
            // SetVisibility(true) with an empty list still hides the ads.
            this.IsVisible = canBeShown && this.AdvertisementList != null && this.AdvertisementList.Any();
            this.loggingService.LogInfo($"IsVisible: {this.IsVisible}");
        }

        public void SetAdvertisementPadding(FrameworkElement adsContainer)
        {
            if (this.AdvertisementList?.Count > 0)
            {
                this.loggingService.LogInfo($"AdsSizeChangedEvent has been PublishOnUIThread");
                // Example: a container with an ActualHeight of 200 publishes 259. Nothing is
                // published while the list is empty, which leaves the zero published by
                // GetAdvertisement in place.
                this.eventAggregator.PublishOnUIThread(new AdsSizeChangedEvent(adsContainer.ActualHeight + PaddingInternalControlDelta));
            }
        }

        public void Dispose()
        {
            this.loggingService.LogInfo();
            // Only the latest token source is disposed. Any task still scheduled on its token is
            // not otherwise cancelled here.
            this.cancellationTokenSource?.Dispose();
        }

        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call can't make it null.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
