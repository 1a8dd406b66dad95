/*
 * Drives a hotel details panel: it listens for aggregator events about hotel selection, rate
 * selection, search resets and description requests, and turns them into bindable properties and a
 * selected tab. SetHotel does most of the work. For a hotel it fills the overview model, images,
 * description keyword index and loyalty content; for null it hides the panel. In both cases it
 * then raises HotelDetailsUpdated. Selecting a rate loads that rate's rules, from the test
 * provider handler or the search service, and SetRateRules puts them on the rate rules tab;
 * DisableRateRules clears them again. Visited description keywords are kept per hotel id inside
 * HotelDescription and survive hotel switches until a new hotel list resets them. Image load
 * failures reported by the view are collected per hotel and tracked after a fixed delay.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Caliburn.Micro;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Exceptions;
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Controls.Models;
using Fenvato.Controls.Models.Interfaces;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Controls.Services.Data.RateData.Interfaces;
using Fenvato.Controls.Services.HotelState;
using Fenvato.Core.Services.TestDataProvider;
using Fenvato.Core.Domain;
using Fenvato.Core.Exceptions;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.Core.Tracking.Events;
using Fenvato.DataServices.Helper;
using Fenvato.DataServices.NewSearchBookService.Search;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.Controls.ViewModels
{
    /// <summary>
    /// The constructor subscribes the instance to the event aggregator, which is how every Handle
    /// method here gets called. RateSelectedEvent goes through IHandleWithTask, so its rate-rule
    /// loading can be awaited.
    /// </summary>
    public class HotelDetailsInfoViewModel : IHandleWithTask<RateSelectedEvent>,
        IHandle<RateUnselectedEvent>,
        IHandle<ShowDetailsEvent>,
        IHandle<HotelUnselectedEvent>,
        IHandle<HotelSelectedEvent>,
        IHandle<TerminalHotelsLoadRequestedEvent>,
        IHandle<HotelsSearchByLocationRequestedEvent>,
        IHandle<ShowDescriptionEvent>,
        INotifyPropertyChanged
    {
        /// <summary>
        /// Raised at the end of every SetHotel call, including when the panel is cleared. It
        /// carries no arguments, so listeners must read the new state from this view model's
        /// properties.
        /// </summary>
        public delegate void UpdateHotelDetails();

        /// <summary>
        /// Raised after SetRateRules or DisableRateRules has changed HotelInformation.RatePlanType
        /// and RateRules.
        /// </summary>
        public delegate void UpdateHotelRates();

        /// <summary>
        /// How long CheckForFailedImages waits after a hotel is shown before it reports the images
        /// that failed to load for that hotel.
        /// </summary>
        private const int ImagesLoadingMaxTimeMs = 5000;

        /// <summary>
        /// SelectedTabIndex is compared with these positions. ShowDetailsEvent casts its TabToShow
        /// value straight to int, so those values are taken as positions in this same numbering.
        /// </summary>
        public const int OverviewTabIndex = 0;

        /// <summary>
        /// Fallback tab, used when rate rules are not available, when the rate rules tab is
        /// disabled while selected, or when the photos tab is hidden while selected.
        /// </summary>
        public const int DefaultTabIndex = 1;

        public const int DetailsTabIndex = 2;

        public const int PhotosTabIndex = 3;

        public const int RateRulesTabIndex = 4;

        public const int LoyaltyTabIndex = 5;

        private readonly IHotelOverviewDisplayModelFactory hotelOverviewDisplayModelFactory;

        private readonly IRateDisplayInfoFactory rateDisplayInfoFactory;

        private readonly ILoyaltyTabContentFactory loyaltyTabContentFactory;

        private readonly IEventAggregator eventAggregator;

        private readonly ISearchService searchService;

        private readonly IHotelDataService hotelDataService;

        private readonly IRateDataService rateDataService;

        private readonly ILaunchParametersService launchParametersService;

        private readonly IModelStateService modelStateService;

        private readonly IStatisticTrackingService statisticTrackingService;

        private readonly ILoggingService loggingService;

        public event UpdateHotelDetails HotelDetailsUpdated;

        public event UpdateHotelRates HotelRatesUpdated;

        /// <summary>
        /// Image links that failed to load, grouped by hotel. RemoveBrokenImage adds to it from the
        /// view, and the CheckForFailedImages continuation removes entries on a thread-pool thread.
        /// That is why a concurrent dictionary is used.
        /// </summary>
        private readonly ConcurrentDictionary<IHotelIdentifier, List<string>> brokenImages;

        private IHotelOverviewDisplayModel hotelInformation;

        private string hotelName;

        private string hotelId;

        private bool isVisible;

        private bool isCollapsed;

        private bool isRateRulesTabEnabled;

        private bool tabsOnly;

        private int selectedTabIndex;

        private bool noRateRules;

        private bool isRateRulesLoading;

        private bool noHotelImages;

        private MediaInfo hotelFirstImage;

        /// <summary>
        /// SetHotel sets this to false and then to true, so bindings see a change on every load,
        /// even when the previous hotel had already set it to true.
        /// </summary>
        private bool newHotelLoaded;

        /// <summary>
        /// Toggled false then true by SetRateRules in the same way, so each new set of rules raises
        /// a change notification.
        /// </summary>
        private bool newRuleslLoaded;

        private bool loyaltyCanBeShown;

        private bool areRateRulesCopied;

        private bool areOverViewTextCopied;

        private bool noOverView;

        /// <summary>
        /// Loyalty content keyed by chain or brand code. It is replaced only when GetLoyaltyData
        /// returns content, so a null result keeps the previously parsed map.
        /// </summary>
        private Dictionary<string, List<Block>> parsedLoyaltyContent;

        /// <summary>
        /// Created here so HotelDescription is never null when first read. Its VisitedKeywords map
        /// outlives individual hotels and is replaced only by ResetVisitedKeywords.
        /// </summary>
        private IHotelDescriptionDisplayModel hotelDescription = new HotelDescriptionDisplayModel();

        /// <summary>
        /// Identifier of the last hotel passed to SetHotel. It is not cleared when the panel is
        /// hidden, and it is the key used for brokenImages.
        /// </summary>
        private IHotelIdentifier currentHotelIdentifier;

        public HotelDetailsInfoViewModel(IHotelOverviewDisplayModelFactory hotelOverviewDisplayModelFactory,
            IRateDisplayInfoFactory rateDisplayInfoFactory, ILoyaltyTabContentFactory loyaltyTabContentFactory,
            IEventAggregator eventAggregator, ISearchService searchService, IHotelDataService hotelDataService,
            IRateDataService rateDataService, ILaunchParametersService launchParametersService,
            IModelStateService modelStateService, IStatisticTrackingService statisticTrackingService, 
            ILoggingService loggingService)
        {
            this.hotelOverviewDisplayModelFactory = hotelOverviewDisplayModelFactory;
            this.rateDisplayInfoFactory = rateDisplayInfoFactory;
            this.loyaltyTabContentFactory = loyaltyTabContentFactory;
            this.eventAggregator = eventAggregator;
            this.searchService = searchService;
            this.hotelDataService = hotelDataService;
            this.rateDataService = rateDataService;
            this.launchParametersService = launchParametersService;
            this.modelStateService = modelStateService;
            this.statisticTrackingService = statisticTrackingService;
            this.loggingService = loggingService;

            this.brokenImages = new ConcurrentDictionary<IHotelIdentifier, List<string>>();

            // Without this subscription none of the IHandle implementations would receive events.
            this.eventAggregator.Subscribe(this);
        }
        public IHotelOverviewDisplayModel HotelInformation
        {
            get
            {
                return hotelInformation;
            }
            set
            {
                // Uses reference equality, so assigning a new model object with the same content
                // still raises a change notification.
                if (ReferenceEquals(hotelInformation, value))
                {
                    return;
                }
                hotelInformation = value;
                OnPropertyChanged("HotelInformation");
            }
        }

        public string HotelName
        {
            get
            {
                return hotelName;
            }
            set
            {
                if (string.Equals(hotelName, value))
                {
                    return;
                }
                hotelName = value;
                OnPropertyChanged("HotelName");
            }
        }

        public string HotelId
        {
            get
            {
                return hotelId;
            }
            set
            {
                if (string.Equals(hotelId, value))
                {
                    return;
                }
                hotelId = value;
                OnPropertyChanged("HotelId");
            }
        }

        public bool IsVisible
        {
            get
            {
                return isVisible;
            }
            set
            {
                if (Equals(isVisible, value))
                {
                    return;
                }
                isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        public bool IsCollapsed
        {
            get
            {
                return isCollapsed;
            }
            set
            {
                if (Equals(isCollapsed, value))
                {
                    return;
                }
                isCollapsed = value;
                OnPropertyChanged("IsCollapsed");
            }
        }

        public bool IsRateRulesTabEnabled
        {
            get
            {
                return isRateRulesTabEnabled;
            }
            set
            {
                if (Equals(isRateRulesTabEnabled, value))
                {
                    return;
                }
                isRateRulesTabEnabled = value;
                OnPropertyChanged("IsRateRulesTabEnabled");
            }
        }

        /// <summary>
        /// SelectedTabIndex is set both by the view and by the handlers below. Switching tabs
        /// clears both copied flags, so a copied state only lasts while the user stays on the tab
        /// where the copy happened.
        /// </summary>
        public int SelectedTabIndex
        {
            get
            {
                return selectedTabIndex;
            }
            set
            {
                if (Equals(selectedTabIndex, value))
                {
                    return;
                }
                selectedTabIndex = value;
                OnPropertyChanged("SelectedTabIndex");

                AreRateRulesCopied = false;
                AreOverViewTextCopied = false;
            }
        }

        public bool NoRateRules
        {
            get
            {
                return noRateRules;
            }
            set
            {
                if (Equals(noRateRules, value))
                {
                    return;
                }
                noRateRules = value;
                OnPropertyChanged("NoRateRules");
            }
        }

        public bool IsRateRulesLoading
        {
            get
            {
                return isRateRulesLoading;
            }
            set
            {
                if (Equals(isRateRulesLoading, value))
                {
                    return;
                }
                isRateRulesLoading = value;
                OnPropertyChanged("IsRateRulesLoading");
            }
        }

        public bool NoHotelImages
        {
            get
            {
                return noHotelImages;
            }
            set
            {
                if (Equals(noHotelImages, value))
                {
                    return;
                }
                noHotelImages = value;
                OnPropertyChanged("NoHotelImages");
            }
        }

        public MediaInfo HotelFirstImage
        {
            get
            {
                return hotelFirstImage;
            }
            set
            {
                if (ReferenceEquals(hotelFirstImage, value))
                {
                    return;
                }
                hotelFirstImage = value;
                OnPropertyChanged("HotelFirstImage");
            }
        }

        public bool NewHotelLoaded
        {
            get
            {
                return newHotelLoaded;
            }
            set
            {
                if (Equals(newHotelLoaded, value))
                {
                    return;
                }
                newHotelLoaded = value;
                OnPropertyChanged("NewHotelLoaded");
            }
        }
        
        public bool NewRuleslLoaded
        {
            get
            {
                return newRuleslLoaded;
            }
            set
            {
                if (Equals(newRuleslLoaded, value))
                {
                    return;
                }
                newRuleslLoaded = value;
                OnPropertyChanged("NewRuleslLoaded");
            }
        }

        public bool LoyaltyCanBeShown
        {
            get
            {
                return loyaltyCanBeShown;
            }
            set
            {
                if (Equals(loyaltyCanBeShown, value))
                {
                    return;
                }
                loyaltyCanBeShown = value;
                OnPropertyChanged("LoyaltyCanBeShown");
            }
        }

        public bool AreRateRulesCopied
        {
            get
            {
                return areRateRulesCopied;
            }
            set
            {
                if (Equals(areRateRulesCopied, value))
                {
                    return;
                }
                areRateRulesCopied = value;
                OnPropertyChanged("AreRateRulesCopied");
            }
        }

        public bool AreOverViewTextCopied
        {
            get
            {
                return areOverViewTextCopied;
            }
            set
            {
                if (Equals(areOverViewTextCopied, value))
                {
                    return;
                }
                areOverViewTextCopied = value;
                OnPropertyChanged("AreOverViewTextCopied");
            }
        }

        public bool NoOverView
        {
            get
            {
                return noOverView;
            }
            set
            {
                if (Equals(noOverView, value))
                {
                    return;
                }
                noOverView = value;
                OnPropertyChanged("NoOverView");
            }
        }

        public IHotelDescriptionDisplayModel HotelDescription
        {
            get
            {
                return hotelDescription;
            }
            set
            {
                if (ReferenceEquals(hotelDescription, value))
                {
                    return;
                }
                hotelDescription = value;
                OnPropertyChanged("HotelDescription");
            }
        }

        /// <summary>
        /// True only when the launch parameters exist and GdsProvider equals "1P". A missing
        /// service or missing parameters give false. GetHotelIdByGdsProvider uses this to decide
        /// which hotel id to use for description lookups.
        /// </summary>
        public bool IsWorldspanProvider
        {
            get
            {
                return launchParametersService?.LaunchParameters?.GdsProvider == "1P";
            }
        }

        public bool TabsOnly
        {
            get
            {
                return tabsOnly;
            }
            set
            {
                if (Equals(tabsOnly, value))
                {
                    return;
                }
                tabsOnly = value;
                OnPropertyChanged("TabsOnly");
                // When tabs are turned off while the photos tab is selected, this moves the
                // selection back to the default tab.
                SwitchPhotosTab(value);
            }
        }

        public void CollapseExpand()
        {
            IsCollapsed = !IsCollapsed;
        }

        /// <summary>
        /// Loads a hotel into the panel, or hides the panel when hotel is null. The resets at the
        /// top run in both cases, so a cleared panel never keeps the rate rules tab enabled or the
        /// NoOverView flag set. isNewHotelList only matters for null, where it also wipes the
        /// keyword visit history.
        /// </summary>
        public void SetHotel(HotelInfo hotel, bool isNewHotelList = false)
        {
            loggingService.LogInfo($"Hotel: {hotel?.HotelIdentifier}; isNewHotelList: {isNewHotelList}");
            NewHotelLoaded = false;
            IsRateRulesTabEnabled = false;
            NoOverView = false;
            if (hotel != null)
            {
                try
                {
                    IsCollapsed = false;
                    IsVisible = true;

                    // Rate rules are offered only if the first currency group in RatesByCurrency
                    // holds at least one rate. RatesByCurrency must not be null here.
                    bool rateRulesTabEnabled = hotel.RatesByCurrency.Count > 0 && hotel.RatesByCurrency.First().Value.Count > 0;

                    IsRateRulesTabEnabled = rateRulesTabEnabled;
                    IsRateRulesLoading = rateRulesTabEnabled;
                    // Example: if rates exist and modelStateService reports the hotel as
                    // available, the panel opens on tab 4 (rate rules). If either is false, it
                    // opens on tab 1 (default).
                    SelectedTabIndex = rateRulesTabEnabled && modelStateService.IsHotelAvailable ? RateRulesTabIndex : DefaultTabIndex;

                    HotelId = hotel.HotelId;
                    currentHotelIdentifier = hotel.HotelIdentifier;
                    HotelName = hotel.ShortName;
                    // The overview model must be built before the following lines, because they
                    // read its Images and because GetHotelIdByGdsProvider may read
                    // HotelInformation.HotelId.
                    HotelInformation = hotelOverviewDisplayModelFactory.Create(hotel);
                    // If the overview model has no images, the first image falls back to the raw
                    // hotel images. NoHotelImages, however, looks only at the overview images, so
                    // both can be set at the same time.
                    HotelFirstImage = HotelInformation.Images?.FirstOrDefault() ?? hotel.Images?.FirstOrDefault();
                    NoHotelImages = HotelInformation.Images == null || HotelInformation.Images.Count == 0;
                    NewHotelLoaded = true;

                    // The description view is reset first, and then the keyword index is rebuilt
                    // for the new hotel. Visited flags are restored from the per-hotel history
                    // kept in VisitedKeywords.
                    HotelDescriptionReset();
                    UpdateKeywordIndexForHotel(GetHotelIdByGdsProvider(), GetHotelDescriptionIndex());

                    UpdateLoyaltyData(hotel);

                    // Can only set NoOverView to true. The reset to false at the top of SetHotel
                    // is what clears it for the next hotel.
                    HasOverViewClipBoardButton();

                    // With no images at all, the problem is reported right away with no
                    // failed-link list. Otherwise the method waits to see which images fail to
                    // load.
                    if (NoHotelImages)
                    {
                        TrackNoImages(currentHotelIdentifier, null, HotelInformation.Images?.Count ?? 0);
                    }
                    else
                    {
                        CheckForFailedImages();
                    }
                }
                catch (SignedOffException ex)
                {
                    Tracker.TrackError(ex, "HotelDetailsInfoViewModel");
                    loggingService.LogError(ex);
                    loggingService.LogInfo("TerminalErrorMessageEvent has been PublishOnUIThread");
                    eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent(ex.Message));
                }
            }
            else
            {
                // Only a new hotel list clears the visit history. A plain unselect keeps it, so
                // returning to a hotel still shows its keywords as visited.
                IsVisible = false;
                if (isNewHotelList)
                {
                    ResetVisitedKeywords();
                }
            }

            try
            {
                // Subscriber exceptions are logged and swallowed, so a failing listener cannot
                // break hotel loading.
                HotelDetailsUpdated?.Invoke();
            }
            catch (Exception e)
            {
                loggingService.LogError(e);
                Tracker.TrackError(e);
            }
        }

        /// <summary>
        /// The identifier and the image count are captured before the delay because
        /// currentHotelIdentifier may point to another hotel by the time the continuation runs.
        /// TryRemove drains that hotel's entry, so failures are reported once per check. Links
        /// added after the drain stay until that hotel is shown again.
        /// </summary>
        private void CheckForFailedImages()
        {
            IHotelIdentifier hotelIdentifier = currentHotelIdentifier;
            int totalImagesCount = HotelInformation.Images.Count;
            Task.Delay(ImagesLoadingMaxTimeMs).ContinueWith(t =>
            {
                if (brokenImages.TryRemove(hotelIdentifier, out List<string> failedImages) && failedImages.Count > 0)
                {
                    TrackNoImages(hotelIdentifier, failedImages, totalImagesCount);
                }
            });
        }

        /// <summary>
        /// Loads and shows the rules for the selected rate plan. Any failed precondition disables
        /// the rate rules tab instead. Rules already loaded are shown at once; otherwise they are
        /// fetched, and IsRateRulesLoading is set while the fetch runs.
        /// </summary>
        public async Task Handle(RateSelectedEvent message)
        {
            loggingService.LogInfo($"Hotel: {message?.HotelId}; Rate: {message?.RatePlan}");
            // Clears flags from any earlier selection before validation, so a rejected event does
            // not leave a stale loading or copied state behind.
            IsRateRulesLoading = false;
            AreRateRulesCopied = false;
            AreOverViewTextCopied = false;
            NoOverView = false;

            // Example: check-in on the 10th and checkout on the 10th means checkout is not after
            // check-in, so rules are disabled. If CurrentSearchParameters is null, the lifted
            // comparison of two nulls is false and validation continues.
            if (message.RatePlan == null || 
                searchService.CurrentSearchParameters?.CheckoutDate <= searchService.CurrentSearchParameters?.CheckinDate ||
                searchService.LoadedHotels == null || 
                !searchService.LoadedHotels.TryGetValue(message.HotelId, out HotelInfo hotel) || 
                hotel?.Currency == null || 
                hotel.RatesByCurrency[hotel.Currency].FirstOrDefault(x => x.RatePlanType == message.RatePlan) == null)
            {
                DisableRateRules();
                return;
            }

            HasOverViewClipBoardButton();

            RateInfo rate = hotel.RatesByCurrency[hotel.Currency].FirstOrDefault(x => x.RatePlanType == message.RatePlan);
            if (rate == null)
            {
                return;
            }

            // The rate rules tab is enabled and selected before the fetch, so the loading state
            // shows on that tab.
            IsRateRulesTabEnabled = true;
            SelectedTabIndex = RateRulesTabIndex;

            // Rules already attached to the rate are shown without another request.
            if (rate.RateRulesLoaded)
            {
                SetRateRules(rate);
                return;
            }

            try
            {
                IsRateRulesLoading = true;
                // In Load test mode, rules come from TestProviderHandler instead of the search
                // service. A null result sets NoRateRules, and the later SetRateRules call returns
                // early because its rate is null.
                if (launchParametersService.LaunchParameters.TestProviderMode != null &&
                    launchParametersService.LaunchParameters.TestProviderMode == TestProviderMode.Load)
                {
                    rate = TestProviderHandler.LoadRateRules(hotel.HotelIdentifier, message.RatePlan);
                    if (rate == null)
                    {
                        NoRateRules = true;
                    }
                }
                else
                {
                    rate = await searchService.LoadRateRules(hotel.HotelIdentifier, message.RatePlan);
                }

                // In Save test mode, the rate just loaded from the search service is written out
                // through TestProviderHandler.
                if (launchParametersService.LaunchParameters.TestProviderMode != null &&
                    launchParametersService.LaunchParameters.TestProviderMode == TestProviderMode.Save)
                {
                    TestProviderHandler.WriteRateRules(hotel.HotelIdentifier, rate);
                }
            }
            catch (RateRulesLoadingException ex)
            {
                loggingService.LogError(ex);
                // So that rate rules tab would be available 
                IsRateRulesTabEnabled = true;
                NoRateRules = true;
                SelectedTabIndex = RateRulesTabIndex;
                throw;
            }
            finally
            {
                IsRateRulesLoading = false;
            }

            // Only when IsWorldspanProvider is true is the freshly loaded rate published as a
            // RateUpdatedEvent.
            if (IsWorldspanProvider)
            {
                loggingService.LogInfo("RateUpdatedEvent has been PublishOnUIThread");
                eventAggregator.PublishOnUIThread(new RateUpdatedEvent
                {
                    RateInfo = rate
                });
            }
            // This condition is needed to match situation when user has clicked on two rate rules
            // within the same short period of time, so that first one has been loaded when the second
            // already had been selected.
            if (rateDataService.SelectedRate?.RatePlanType == rate?.RatePlanType)
            {
                SetRateRules(rate);
            }
        }

        public void Handle(RateUnselectedEvent message)
        {
            loggingService.LogInfo("RateUnselectedEvent");
            DisableRateRules();
        }

        /// <summary>
        /// When the panel is hidden, the result depends on whether a hotel is selected. With a
        /// selection (selected but not shown) it reports RetailHotelNotLoaded; with none it reports
        /// HotelRetailNoSelectedHotel.
        /// </summary>
        public void Handle(ShowDetailsEvent message)
        {
            loggingService.LogInfo($"TabToShow: {message?.TabToShow}");
            if (!IsVisible)
            {
                CommandResponse res = hotelDataService.SelectedHotelIdentifier != null
                    ? CommandResponse.RetailHotelNotLoaded
                    : CommandResponse.HotelRetailNoSelectedHotel;
                message.SetResult(res);
                return;
            }
            // With no tab requested, the overview tab (0) is shown.
            SelectedTabIndex = message.TabToShow.HasValue ? (int)message.TabToShow.Value : OverviewTabIndex;
            message.SetResult(CommandResponse.Success);
        }

        public void Handle(HotelSelectedEvent message)
        {
            loggingService.LogInfo("HotelSelectedEvent");
            // The hotel may be null, in which case SetHotel hides the panel.
            var selectedHotel = hotelDataService.GetSelectedUnmappedHotel();
            SetHotel(selectedHotel);
        }

        /// <summary>
        /// A new terminal hotel load starts a new list, so the panel is cleared and the keyword
        /// visit history is wiped.
        /// </summary>
        public void Handle(TerminalHotelsLoadRequestedEvent message)
        {
            loggingService.LogInfo("TerminalHotelsLoadRequestedEvent");
            ClearView(true);
        }

        public void Handle(HotelsSearchByLocationRequestedEvent message)
        {
            loggingService.LogInfo("HotelsSearchByLocationRequestedEvent");
            ClearView(true);
        }

        /// <summary>
        /// An unselect clears the panel but keeps the visit history, because isNewHotelList stays
        /// false.
        /// </summary>
        public void Handle(HotelUnselectedEvent message)
        {
            loggingService.LogInfo("HotelUnselectedEvent");
            ClearView();
        }

        /// <summary>
        /// A blank keyword, or a keyword with no text, gives KeywordNotFound. When no hotel id is
        /// available, GetDescription throws, the error goes to the host, and no result is set on
        /// the message.
        /// </summary>
        public void Handle(ShowDescriptionEvent message)
        {
            try
            {
                loggingService.LogInfo($"ShowDescriptionEvent. DescriptionKeyword: {message?.DescriptionKeyword}");
                if (!string.IsNullOrWhiteSpace(message?.DescriptionKeyword) && GetDescription(message.DescriptionKeyword))
                {
                    SelectedTabIndex = DetailsTabIndex;
                    message.SetResult(CommandResponse.Success);
                }
                else
                {
                    message?.SetResult(CommandResponse.KeywordNotFound);
                }
            }
            catch (NonSelectedHotelException ex)
            {
                Tracker.TrackError(ex, "HotelDetailsInfoViewModel");
                loggingService.LogError(ex);
                loggingService.LogInfo("HostErrorEvent has been PublishOnUIThread");
                eventAggregator.PublishOnUIThread(new HostErrorEvent(ex.Message));
            }
        }

        /// <summary>
        /// Called by the view with the Image control that failed. Any sender that is not an Image
        /// bound to a MediaInfo is ignored. The image is removed from the overview list, the first
        /// image and the empty flag are recomputed, and the link is recorded for the delayed
        /// failure report.
        /// </summary>
        public void RemoveBrokenImage(object sender)
        {
            loggingService.LogInfo();
            if (sender is Image img && img.DataContext is MediaInfo mediaInfo)
            {
                HotelInformation.Images.Remove(mediaInfo);
                HotelFirstImage = HotelInformation.Images.FirstOrDefault();
                NoHotelImages = HotelInformation.Images.Count == 0;
                brokenImages.GetOrAdd(currentHotelIdentifier, k => new List<string>()).Add(mediaInfo.Link);
            }
        }

        public void MarkupTabItemClick()
        {
            loggingService.LogInfo();
            // Only increments a shared analytics counter.
            AnalyticHelper.Analytic.HotelInformationTabsClick++;
        }

        public void TabSelectionChanged()
        {
            loggingService.LogInfo($"Index: {SelectedTabIndex}");
            // Only the loyalty tab sends a tracking event, built from the selected hotel's chain
            // brand code and chain code.
            if (SelectedTabIndex == LoyaltyTabIndex)
            {
                HotelInfoDisplayModel hotel = hotelDataService.SelectedHotel;
                LoyaltyTabClickEventTracking loyaltyTabClickEvent =
                    new LoyaltyTabClickEventTracking(hotel.Chain?.BrandCode, hotel.Chain?.Code);
                statisticTrackingService.TrackEvent(loyaltyTabClickEvent);
            }
        }

        /// <summary>
        /// Returns true only when the service returns a description whose joined text is not blank.
        /// For example, ["Pool", "Spa"] becomes "Pool" and "Spa" on two lines, joined with
        /// Environment.NewLine. Service exceptions are reported to the host and give false. A null
        /// result gives false and leaves the current description unchanged.
        /// </summary>
        public bool GetDescription(string hodKeyword)
        {
            loggingService.LogInfo($"HOD keyword: {hodKeyword}");
            string hotelId = GetHotelIdByGdsProvider();
            if (hotelId == null)
            {
                throw new NonSelectedHotelException("PLEASE SELECT HOTEL");
            }
            List<string> description;
            try
            {
                description = searchService.GetHotelDescription(hotelId, hodKeyword);
            }
            catch (Exception ex)
            {
                Tracker.TrackError(ex, "HotelDetailsInfoViewModel");
                loggingService.LogError(ex);
                loggingService.LogInfo("HostErrorEvent has been PublishOnUIThread");
                eventAggregator.PublishOnUIThread(new HostErrorEvent(ex.Message));
                return false;
            }

            if (description == null)
            {
                return false;
            }

            HotelDescription.CurrentDescription = string.Join(Environment.NewLine, description);
            // The text is shown and the keyword is marked as visited even when the keyword is
            // missing from the index. The return value of this call is not used.
            HotelDescriptionOpenDescription(hotelId, hodKeyword);
            return !string.IsNullOrWhiteSpace(HotelDescription.CurrentDescription);
        }

        /// <summary>
        /// Builds clipboard text in this order: name, then a blank line, then "Property ID:
        /// &lt;id&gt;", address, phones, another blank line, and the rules. Blank parts are
        /// skipped, and the second blank line appears only if something came before the rules.
        /// HotelInformation must be set, because its Address is read without a null check.
        /// </summary>
        public void CopyRateRules(string rateRules, string phoneNumbers)
        {
            loggingService.LogInfo();
            Clipboard.Clear();
            var textToCopy = new StringBuilder(128);
            if (!string.IsNullOrWhiteSpace(HotelName))
            {
                textToCopy.AppendLine(HotelName);
                textToCopy.AppendLine();
            }
            if (!string.IsNullOrWhiteSpace(HotelId))
            {
                textToCopy.AppendLine($@"Property ID: {HotelId}");
            }
            if (!string.IsNullOrWhiteSpace(HotelInformation.Address))
            {
                textToCopy.AppendLine(HotelInformation.Address);
            }
            if (!string.IsNullOrWhiteSpace(phoneNumbers))
            {
                textToCopy.AppendLine(phoneNumbers);
            }
            if (!string.IsNullOrWhiteSpace(rateRules))
            {
                if (textToCopy.Length > 0)
                {
                    textToCopy.AppendLine();
                }
                textToCopy.AppendLine(rateRules);
            }
            Clipboard.SetText(textToCopy.ToString());
            AreRateRulesCopied = true;
        }

        /// <summary>
        /// Puts the hotel name, a blank line and the overview text on the clipboard. With an empty
        /// name the text starts straight with the overview, and with both empty an empty string is
        /// set.
        /// </summary>
        public void CopyOverViewText(string overViewText)
        {
            loggingService.LogInfo();
            Clipboard.Clear();
            var textToCopy = new StringBuilder(128);
            if (!string.IsNullOrWhiteSpace(HotelName))
            {
                textToCopy.AppendLine(HotelName);
            }
            if (!string.IsNullOrWhiteSpace(overViewText))
            {
                if (textToCopy.Length > 0)
                {
                    textToCopy.AppendLine();
                }
                textToCopy.AppendLine(overViewText);
            }
            Clipboard.SetText(textToCopy.ToString());
            AreOverViewTextCopied = true;
        }

        private List<HotelDescriptionType> GetHotelDescriptionIndex()
        {
            loggingService.LogInfo();
            return searchService.GetHotelDescriptionIndex(GetHotelIdByGdsProvider());
        }

        /// <summary>
        /// When IsWorldspanProvider is true, the id comes from the overview model; otherwise
        /// HotelId is used. It returns null when no hotel is loaded, which GetDescription treats as
        /// having no selection.
        /// </summary>
        private string GetHotelIdByGdsProvider()
        {
            loggingService.LogInfo();
            return !IsWorldspanProvider ? HotelId : HotelInformation?.HotelId;
        }

        /// <summary>
        /// A null index keeps the current KeywordIndex, and only its Visited flags are recomputed.
        /// Each keyword counts as visited if this hotel's history contains its Keyword value, so
        /// the history must store Keyword and not Number or KeywordDisplay.
        /// </summary>
        public void UpdateKeywordIndexForHotel(string hotelId, List<HotelDescriptionType> hotelDescriptionIndex)
        {
            loggingService.LogInfo($"Hotel: {hotelId}");
            if (hotelDescriptionIndex != null)
            {
                HotelDescriptionReset();
                HotelDescription.KeywordIndex =
                    hotelDescriptionIndex.Select(t => new DescriptionKeywordDisplayModel(t)).ToList();
            }

            if (HotelDescription.KeywordIndex != null)
            {
                foreach (var keyword in HotelDescription.KeywordIndex)
                {
                    keyword.Visited = HotelDescription.VisitedKeywords.ContainsKey(hotelId) &&
                                      HotelDescription.VisitedKeywords[hotelId].Contains(keyword.Keyword);
                }
            }
        }

        /// <summary>
        /// The keyword can be matched by Number, Keyword or KeywordDisplay, but the history stores
        /// the Keyword form so that later lookups in UpdateKeywordIndexForHotel match. A history
        /// list is created for the hotel even when no keyword matches.
        /// </summary>
        private bool HotelDescriptionOpenDescription(string hotelId, string descriptionKeyword)
        {
            loggingService.LogInfo($"Hotel: {hotelId}; descriptionKeyword: {descriptionKeyword}");
            HotelDescription.DescriptionIsShown = true;
            if (!HotelDescription.VisitedKeywords.ContainsKey(hotelId))
            {
                HotelDescription.VisitedKeywords.Add(hotelId, new List<string>());
            }
            DescriptionKeywordDisplayModel keyword = HotelDescription.KeywordIndex?.FirstOrDefault(
                x => x.Number == descriptionKeyword || x.Keyword == descriptionKeyword || x.KeywordDisplay == descriptionKeyword);
            if (keyword != null && !HotelDescription.VisitedKeywords[hotelId].Contains(keyword.Keyword))
            {
                HotelDescription.VisitedKeywords[hotelId].Add(keyword.Keyword);
            }
            keyword?.SetVisited();
            HotelDescriptionMarkDescriptionSelected(keyword);
            return keyword != null;
        }

        /// <summary>
        /// Deselects every keyword and then selects the given one, so at most one keyword is
        /// selected. A null argument leaves all of them deselected.
        /// </summary>
        private void HotelDescriptionMarkDescriptionSelected(DescriptionKeywordDisplayModel descriptionKeyword)
        {
            loggingService.LogInfo();
            foreach (DescriptionKeywordDisplayModel keyword in HotelDescription.KeywordIndex ?? Enumerable.Empty<DescriptionKeywordDisplayModel>())
            {
                keyword.Selected = false;
            }
            if (descriptionKeyword != null)
            {
                descriptionKeyword.Selected = true;
            }
        }

        /// <summary>
        /// Starts a new visit history for all hotels. The default argument also sets KeywordIndex
        /// to null.
        /// </summary>
        public void ResetVisitedKeywords(List<DescriptionKeywordDisplayModel> keywordIndex = null)
        {
            loggingService.LogInfo();
            HotelDescription.VisitedKeywords = new Dictionary<string, List<string>>();
            HotelDescription.KeywordIndex = keywordIndex;
        }

        /// <summary>
        /// Hides the description text and clears the selection but keeps the Visited flags, so the
        /// index can be shown again without losing history.
        /// </summary>
        public void HotelDescriptionReset()
        {
            loggingService.LogInfo();
            HotelDescription.DescriptionIsShown = false;
            HotelDescription.CurrentDescription = null;
            if (HotelDescription.KeywordIndex != null)
            {
                foreach (DescriptionKeywordDisplayModel keyword in HotelDescription.KeywordIndex)
                {
                    keyword.Selected = false;
                }
            }
        }

        public void ShowDetailsIndex()
        {
            loggingService.LogInfo();
            HotelDescriptionReset();
        }

        /// <summary>
        /// Any failure, including a null hotel, ends with LoyaltyCanBeShown set to false.
        /// LoyaltyTabContent on the overview model is assigned only when content is found for this
        /// hotel.
        /// </summary>
        private void UpdateLoyaltyData(HotelInfo hotel)
        {
            try
            {
                loggingService.LogInfo($"Hotel: {hotel.HotelIdentifier}");
                var content = searchService.GetLoyaltyData();
                if (content != null)
                {
                    parsedLoyaltyContent = loyaltyTabContentFactory.CreateContent(content);
                }

                List<Block> loyaltyContent = GetLoyaltyTabContent(hotel);

                if (loyaltyContent != null && loyaltyContent.Any())
                {
                    HotelInformation.LoyaltyTabContent = new ObservableCollection<Block>(loyaltyContent);
                    LoyaltyCanBeShown = true;
                }
                else
                {
                    LoyaltyCanBeShown = false;
                }
            }
            catch (Exception ex)
            {
                loggingService.LogError(ex);
                LoyaltyCanBeShown = false;
                Tracker.TrackError(ex);
            }
        }

        /// <summary>
        /// Looks up content in this order: the hotel's own chain code, then the chain code from its
        /// brand info, then its brand code. Example: an empty HotelChainCode and a brand info chain
        /// code of "XY" look up "XY" first, and fall back to the brand code only if "XY" has no
        /// entry.
        /// </summary>
        private List<Block> GetLoyaltyTabContent(HotelInfo hotel)
        {
            if (parsedLoyaltyContent == null || !parsedLoyaltyContent.Any())
            {
                return null;
            }

            List<Block> loyaltyContent;
            string chainCode = hotel.HotelChainCode;
            if (string.IsNullOrEmpty(chainCode))
            {
                chainCode = hotel.HotelBrandInfo?.ChainCode;
            }

            if (!string.IsNullOrEmpty(chainCode) && parsedLoyaltyContent.TryGetValue(chainCode, out loyaltyContent))
            {
                return loyaltyContent;
            }

            string brandCode = hotel.HotelBrandInfo?.BrandCode;
            return !string.IsNullOrEmpty(brandCode) && parsedLoyaltyContent.TryGetValue(brandCode, out loyaltyContent)
                ? loyaltyContent
                : null;
        }

        /// <summary>
        /// HotelInformation must be set. RateRules is converted together with the currently
        /// selected rate, and it stays null when the rate has no rules.
        /// </summary>
        private void SetRateRules(RateInfo rate)
        {
            loggingService.LogInfo($"Rate: {rate?.RatePlanType}");
            if (rate == null)
            {
                return;
            }
            NewRuleslLoaded = false;
            IsRateRulesTabEnabled = true;

            HotelInformation.RatePlanType = rate.RatePlanType;
            HotelInformation.RateRules = rate.RateRules != null
                ? rateDisplayInfoFactory.ConvertRateRules(rate, rateDataService.SelectedRate).ToList()
                : null;

            // NoRateRules is true only for rates whose rules were loaded and turned out empty. A
            // rate whose rules are not loaded leaves it false, even with null RateRules.
            NoRateRules = rate.RateRulesLoaded && (HotelInformation.RateRules == null || HotelInformation.RateRules.Count == 0);

            SelectedTabIndex = RateRulesTabIndex;
            NewRuleslLoaded = true;

            try
            {
                HotelRatesUpdated?.Invoke();
            }
            catch (Exception e)
            {
                loggingService.LogError(e);
                Tracker.TrackError(e);
            }
        }

        /// <summary>
        /// Clears the rate plan and rules from the overview model. It leaves the rate rules tab
        /// only if that tab is selected, then notifies HotelRatesUpdated listeners.
        /// </summary>
        private void DisableRateRules()
        {
            loggingService.LogInfo();
            IsRateRulesTabEnabled = false;
            IsRateRulesLoading = false;
            if (HotelInformation != null)
            {
                HotelInformation.RatePlanType = null;
                HotelInformation.RateRules = null;
            }
            if (SelectedTabIndex == RateRulesTabIndex)
            {
                SelectedTabIndex = DefaultTabIndex;
            }
            try
            {
                HotelRatesUpdated?.Invoke();
            }
            catch (Exception e)
            {
                loggingService.LogError(e);
                Tracker.TrackError(e);
            }
        }
        
        /// <summary>
        /// Acts only when the photos tab is being hidden. Showing it again does not change the
        /// selection.
        /// </summary>
        private void SwitchPhotosTab(bool show)
        {
            loggingService.LogInfo($"Show: {show}");
            if (!show && SelectedTabIndex == PhotosTabIndex)
            {
                SelectedTabIndex = DefaultTabIndex;
            }
        }

        private void ClearView(bool isNewHotelList = false)
        {
            loggingService.LogInfo($"isNewHotelList: {isNewHotelList}");
            SetHotel(null, isNewHotelList);
        }

        /// <summary>
        /// A null failedImages means the overview had no images at all. A list means some images
        /// failed out of the given total.
        /// </summary>
        private void TrackNoImages(IHotelIdentifier hotelIdentifier, IEnumerable<string> failedImages, int totalHotelIamges)
        {
            NoHotelImagesEventTracking itemEventTracking =
                new NoHotelImagesEventTracking(hotelIdentifier, failedImages, totalHotelIamges);
            statisticTrackingService.TrackEvent(itemEventTracking);
        }

        /// <summary>
        /// Marks the overview as not copyable when the overview model, its hotel id or its address
        /// is missing. It never sets NoOverView back to false.
        /// </summary>
        private void HasOverViewClipBoardButton()
        {
            if (HotelInformation?.HotelId == null || HotelInformation?.Address == null)
            {
                NoOverView = true;
            }
        }

        /// <summary>
        /// Keeps the event's backing field out of serialization, so subscribers are not serialized
        /// with this object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The delegate is copied to a local first, so an unsubscribe on another thread between the
        /// null check and the call cannot cause a null reference.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
