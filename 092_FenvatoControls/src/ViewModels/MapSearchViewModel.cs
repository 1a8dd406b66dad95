/*
 * Drives a map search panel with two parts: a location box with delayed autocomplete, and a
 * directions section that requests a route between two points. Typing goes through TextChanged,
 * which records the active field and schedules SearchLocations on a 300 ms timer. SearchLocations
 * fills LocationSearchResults, and ItemSelected or EnterPressed turns a chosen place into a
 * HotelsSearchByLocationRequestedEvent. The prevent* flags are shared guards: callers set them
 * before assigning text in code and clear them afterwards, so that a programmatic change does not
 * start a search or reopen a popup. Route requests go through ShowDirections, which replaces a
 * cancellation token on every call so that a late reply to an earlier request is dropped. Handlers
 * for event-aggregator messages reset popups, enable or disable the map and clear the directions
 * when other parts of the program start or reset a hotel search.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.Args;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Events.ViewModelEvents.ShellStateEvents;
using Fenvato.Controls.Models;
using Fenvato.Controls.Services.ApplicationDispatcher;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Controls.Enums;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Map;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.Core.Tracking.Events;
using Fenvato.DataServices.GeoLocation;
using Fenvato.DataServices.Helper;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.Controls.ViewModels
{
    /// <summary>
    /// The constructor subscribes the instance to the event aggregator, which then calls the
    /// matching Handle overload for each message type listed here. The IHandleWithTask overloads
    /// return a Task.
    /// </summary>
    public class MapSearchViewModel : IDisposable,
                                      IHandle<SimilarNamesResponseReceivedEvent>,
                                      IHandleWithTask<HotelSelectedEvent>,
                                      IHandle<TerminalCommandEnteredEvent>,
                                      IHandleWithTask<HotelUnselectedEvent>,
                                      IHandle<HotelsLoadMoreRequestedEvent>,
                                      IHandle<HotelLoadingCompletedEvent>,
                                      IHandle<HotelsUpdatedEvent>,
                                      IHandle<HotelsSearchStartedEvent>,
                                      IHandle<HotelsSearchResetEvent>,
                                      IHandle<TerminalHotelsLoadRequestedEvent>,
                                      IHandle<AdsSizeChangedEvent>,
                                      IHandle<BookingWindowOpenEvent>,
                                      IHandle<RoomsAndMoreWindowOpenEvent>,
                                      IHandle<HelpDocumentOpenEvent>,
                                      INotifyPropertyChanged
    {
        /// <summary>
        /// TextChanged passes this delay to the scheduler, so SearchLocations runs this many
        /// milliseconds after a qualifying keystroke instead of on every character.
        /// </summary>
        public const int SearchKeystrokeTimeoutMilliseconds = 300;
        /// <summary>
        /// In EnterPressed, text of exactly this length is treated as a code. It must pass a
        /// three-letter check, and it is sent as a terminal search rather than an autocomplete
        /// lookup.
        /// </summary>
        public const int LettersCountForHoaSearch = 3;
        /// <summary>
        /// Shorter text only hides the popup in TextChanged and schedules nothing. For example,
        /// "Pa" (2 characters) hides the popup, while "Par" (3 characters) schedules a lookup.
        /// </summary>
        public const int MinLettersCountForAutocomplete = 3;

        /// <summary>
        /// Key under which the constructor registers the SearchLocations callback and under which
        /// TextChanged schedules it. Both uses must pass the same string.
        /// </summary>
        private const string FilterCallbackName = "Filter";

        private readonly IEventAggregator eventAggregator;
        private readonly IGeoLocationService geoLocationService;
        private readonly IHotelDataService hotelDataService;
        private readonly IApplicationDispatcherService applicationDispatcherService;
        private readonly ILaunchParametersService launchParametersService;
        private readonly ILocationDescriptionService locationDescriptionService;
        private readonly DataServices.NewSearchBookService.Search.ISearchService searchService;
        private readonly ILoggingService loggingService;
        private readonly IStatisticTrackingService statisticTrackingService;

        private CallbackScheduler scheduler;
        /// <summary>
        /// Value returned by Clone() on the address parameters last handled by
        /// UpdateSearchCenterCoordinates. It is used to skip repeated updates and as the source for
        /// SetCurrentSearchLocationAddress. ClearMapForm sets it to null.
        /// </summary>
        private AddressParameters currentAddressParameters;
        /// <summary>
        /// Field that was edited last, set only by TextChanged. SearchLocations uses it to choose
        /// which text to query, and ItemSelected uses it to choose where the picked address goes.
        /// </summary>
        private MapSearchActiveField mapSearchActiveField;
        /// <summary>
        /// While true, TextChanged does not schedule a lookup. Code sets it around its own text
        /// assignments. Some paths, such as a successful Enter search, leave it set until
        /// ResetStates clears it.
        /// </summary>
        private bool preventSearch;
        /// <summary>
        /// While true, SearchLocations hides the popup and returns. It is set after a search has
        /// been sent, and ResetPopupsState clears it.
        /// </summary>
        private bool preventShowPopup;
        /// <summary>
        /// While true, ClearLocationText and the HotelUnselectedEvent handler leave LocationText as
        /// it is. It is cleared by TextChanged, by ClearLocationTextByButton, and by
        /// SearchLocations when the popup was blocked.
        /// </summary>
        private bool preventChangingLocationText;
        /// <summary>
        /// While true, TextChanged keeps isSimilarNamesSearch as it is. The similar-names handler
        /// sets it, and ItemSelected and EnterPressed clear it.
        /// </summary>
        private bool preventIsSimilarNamesSearchChanging;
        private bool isSimilarNamesSearch;
        /// <summary>
        /// Text received with the last similar-names response. EnterPressed compares it with
        /// LocationText to tell whether the user has edited the text since then.
        /// </summary>
        private string similarNamesSearchText;
        /// <summary>
        /// Exact endpoints chosen on the map or taken from a hotel. ShowDirections uses them in
        /// place of geocoding the text. They are set to null whenever the matching text is edited
        /// or cleared.
        /// </summary>
        private GeoCoordinates coordinatesFrom;
        private GeoCoordinates coordinatesTo;
        /// <summary>
        /// Replaced on every ShowDirections call and cancelled by CloseDirectionsSection. Each
        /// route request checks the token it captured after awaiting the service.
        /// </summary>
        private CancellationTokenSource routeBuildingCancellationTokenSource;

        private DirectionsType selectedDirectionsType;
        private bool isDirectionsEnabled;
        private bool isDirectionErrorMessagesVisible;
        private bool isMapEnabled;
        private ObservableCollection<MapPlaceItem> locationSearchResults;
        private ObservableCollection<string> directionErrorMessages;
        private string directionsFromText;
        private string directionsToText;
        private string locationText;
        private string searchedLocationText;
        private bool isNoSearchResultsVisible;
        private bool isAutocompletePopupVisible;
        private bool isClarifyingHeaderVisible;
        private IGeoCoordinates searchCenterCoordinates;
        private RouteResult routeResult;
        private bool isSearchCenterCoordinatesDisplayed;
        private bool isFocused;
        private double advertisementPadding;
        private DirectionDrivingTimeDisplayModel drivingTime;
        private bool useKilometers;
        private string routeLink;
        private bool isDirectionsLinkVisible;
        private bool isDirectionsCopied;
        private bool isDirectionsGoButtonEnabled;
        private bool resetMap;

        public MapSearchViewModel(IEventAggregator eventAggregator, IGeoLocationService geoLocationService, IHotelDataService hotelDataService,
            IApplicationDispatcherService applicationDispatcherService, ILaunchParametersService launchParametersService,
            ILocationDescriptionService locationDescriptionService, DataServices.NewSearchBookService.Search.ISearchService searchService,
            ILoggingService loggingService, IStatisticTrackingService statisticTrackingService)
        {
            // The collections and the driving-time model are created before anything else, because
            // handlers and ResetPopupsState use them without null checks.
            LocationSearchResults = new ObservableCollection<MapPlaceItem>();
            DirectionErrorMessages = new ObservableCollection<string>();
            DrivingTime = new DirectionDrivingTimeDisplayModel();

            // Keeps IsDirectionErrorMessagesVisible in step with the message count. Only this
            // instance is hooked; a collection assigned later through the setter is not watched.
            DirectionErrorMessages.CollectionChanged += DirectionErrorMessages_CollectionChanged;


            this.eventAggregator = eventAggregator;
            this.geoLocationService = geoLocationService;
            this.hotelDataService = hotelDataService;
            this.applicationDispatcherService = applicationDispatcherService;
            this.launchParametersService = launchParametersService;
            this.locationDescriptionService = locationDescriptionService;
            this.searchService = searchService;
            this.loggingService = loggingService;
            this.statisticTrackingService = statisticTrackingService;

            scheduler = new CallbackScheduler();
            // The callback ignores its argument and runs SearchLocations with no city hint.
            scheduler.InitNewTimerWithCallback(FilterCallbackName, callback => SearchLocations());
            // From this point, aggregator messages can reach the Handle methods, so all fields
            // they use are already initialised above.
            this.eventAggregator.Subscribe(this);
            // Created here so that CloseDirectionsSection can cancel it even before any route has
            // been requested.
            routeBuildingCancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// The attribute applies to the compiler-generated backing field of the event, so handlers
        /// are not included when the object is serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        /// <summary>
        /// Derived from IsDirectionsEnabled. The setter of that property raises a change for this
        /// property as well.
        /// </summary>
        public string DisplayingHeader => IsDirectionsEnabled ? "MAP DISPLAY - Directions" : "MAP DISPLAY";

        /// <summary>
        /// Like the other setters in this region, it returns early when the value is unchanged, so
        /// bindings are only notified on a real change.
        /// </summary>
        public DirectionsType SelectedDirectionsType
        {
            get { return selectedDirectionsType; }
            set
            {
                if (Equals(selectedDirectionsType, value)) return;
                selectedDirectionsType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Also raises DisplayingHeader, because the header text is computed from this flag.
        /// </summary>
        public bool IsDirectionsEnabled
        {
            get { return isDirectionsEnabled; }
            set
            {
                if (Equals(isDirectionsEnabled, value)) return;
                isDirectionsEnabled = value;
                OnPropertyChanged(nameof(DisplayingHeader));
                OnPropertyChanged();
            }
        }

        public bool IsDirectionErrorMessagesVisible
        {
            get { return isDirectionErrorMessagesVisible; }
            set
            {
                if (Equals(isDirectionErrorMessagesVisible, value)) return;
                isDirectionErrorMessagesVisible = value;
                OnPropertyChanged();
            }
        }

        public bool IsMapEnabled
        {
            get { return isMapEnabled; }
            set
            {
                if (Equals(isMapEnabled, value)) return;
                isMapEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Compared by reference. Adding or removing items notifies through the collection itself,
        /// not through this property.
        /// </summary>
        public ObservableCollection<MapPlaceItem> LocationSearchResults
        {
            get { return locationSearchResults; }
            set
            {
                if (locationSearchResults == value) return;
                locationSearchResults = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<string> DirectionErrorMessages
        {
            get { return directionErrorMessages; }
            set
            {
                if (directionErrorMessages == value) return;
                directionErrorMessages = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// String setters compare ordinally, so a change that only affects letter case still
        /// notifies.
        /// </summary>
        public string DirectionsFromText
        {
            get { return directionsFromText; }
            set
            {
                if (string.Equals(directionsFromText, value, StringComparison.Ordinal)) return;
                directionsFromText = value;
                OnPropertyChanged();
            }
        }

        public string DirectionsToText
        {
            get { return directionsToText; }
            set
            {
                if (string.Equals(directionsToText, value, StringComparison.Ordinal)) return;
                directionsToText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only stores the text and notifies. Autocomplete starts only when the view calls
        /// SearchTextChanged, so code that assigns here does not trigger a lookup by itself.
        /// </summary>
        public string LocationText
        {
            get { return locationText; }
            set
            {
                if (string.Equals(locationText, value, StringComparison.Ordinal)) return;
                locationText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Query sent to the autocomplete service by the last SearchLocations call. For the
        /// location field, it may carry a city-name prefix.
        /// </summary>
        public string SearchedLocationText
        {
            get { return searchedLocationText; }
            set
            {
                if (string.Equals(searchedLocationText, value, StringComparison.Ordinal)) return;
                searchedLocationText = value;
                OnPropertyChanged();
            }
        }

        public bool IsNoSearchResultsVisible
        {
            get { return isNoSearchResultsVisible; }
            set
            {
                if (Equals(isNoSearchResultsVisible, value)) return;
                isNoSearchResultsVisible = value;
                OnPropertyChanged();
            }
        }

        public bool IsAutocompletePopupVisible
        {
            get { return isAutocompletePopupVisible; }
            set
            {
                if (Equals(isAutocompletePopupVisible, value)) return;
                isAutocompletePopupVisible = value;
                OnPropertyChanged();
            }
        }

        public bool IsClarifyingHeaderVisible
        {
            get { return isClarifyingHeaderVisible; }
            set
            {
                if (Equals(isClarifyingHeaderVisible, value)) return;
                isClarifyingHeaderVisible = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Compared by reference, so a new object with equal latitude and longitude still notifies.
        /// </summary>
        public IGeoCoordinates SearchCenterCoordinates
        {
            get { return searchCenterCoordinates; }
            set
            {
                if (searchCenterCoordinates == value) return;
                searchCenterCoordinates = value;
                OnPropertyChanged();
            }
        }

        public RouteResult RouteResult
        {
            get { return routeResult; }
            set
            {
                if (routeResult == value) return;
                routeResult = value;
                OnPropertyChanged();
            }
        }

        public bool IsSearchCenterCoordinatesDisplayed
        {
            get { return isSearchCenterCoordinatesDisplayed; }
            set
            {
                if (Equals(isSearchCenterCoordinatesDisplayed, value)) return;
                isSearchCenterCoordinatesDisplayed = value;
                OnPropertyChanged();
            }
        }

        public bool IsFocused
        {
            get { return isFocused; }
            set
            {
                if (Equals(isFocused, value)) return;
                isFocused = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Read-only and raises no change event. It reflects the private flag set by the
        /// similar-names handler.
        /// </summary>
        public bool IsSimilarNamesSearch => isSimilarNamesSearch;

        /// <summary>
        /// Set from the height carried by AdsSizeChangedEvent.
        /// </summary>
        public double AdvertisementPadding
        {
            get { return advertisementPadding; }
            set
            {
                if (Equals(advertisementPadding, value)) return;
                advertisementPadding = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The route display updates this instance in place through Update and Clear, so the setter
        /// is not used after construction.
        /// </summary>
        public DirectionDrivingTimeDisplayModel DrivingTime
        {
            get { return drivingTime; }
            set
            {
                if (drivingTime == value) return;
                drivingTime = value;
                OnPropertyChanged();
            }
        }

        public bool UseKilometers
        {
            get { return useKilometers; }
            set
            {
                if (Equals(useKilometers, value)) return;
                useKilometers = value;
                OnPropertyChanged();
            }
        }

        public string RouteLink
        {
            get { return routeLink; }
            set
            {
                if (string.Equals(routeLink, value, StringComparison.Ordinal)) return;
                routeLink = value;
                OnPropertyChanged();
            }
        }

        public bool IsDirectionsLinkVisible
        {
            get { return isDirectionsLinkVisible; }
            set
            {
                if (Equals(isDirectionsLinkVisible, value)) return;
                isDirectionsLinkVisible = value;
                OnPropertyChanged();
            }
        }

        public bool IsDirectionsCopied
        {
            get { return isDirectionsCopied; }
            set
            {
                if (Equals(isDirectionsCopied, value)) return;
                isDirectionsCopied = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set by TryEnableGoButton when both direction texts are non-blank. ShowDirections sets it
        /// back to false after a request that reached the route service.
        /// </summary>
        public bool IsDirectionsGoButtonEnabled
        {
            get { return isDirectionsGoButtonEnabled; }
            set
            {
                if (Equals(isDirectionsGoButtonEnabled, value)) return;
                isDirectionsGoButtonEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The HotelsSearchResetEvent handler sets this to true and then false. The equality guard
        /// passes both times, so the view sees two notifications.
        /// </summary>
        public bool ResetMap
        {
            get { return resetMap; }
            set
            {
                if (Equals(resetMap, value)) return;
                resetMap = value;
                OnPropertyChanged();
            }
        }

        #endregion

        /// <summary>
        /// Opens directions with driving as the mode. It fills From from the current search centre
        /// and To from the selected hotel, then checks whether Go can be enabled.
        /// </summary>
        public void OpenDirectionsSection()
        {
            loggingService.LogInfo();

            IsDirectionsEnabled = true;
            SelectedDirectionsType = DirectionsType.Driving;
            IsAutocompletePopupVisible = false;
            IsClarifyingHeaderVisible = false;

            statisticTrackingService.TrackEvent(new DirectionsViewOpeningEventTracking
            {
                Location = LocationText,
            });

            SetDirectionsFromCenterLocation();
            SetDirectionsToSelectedHotel();
            TryEnableGoButton();
        }

        /// <summary>
        /// preventSearch is held for the assignment so that a text-changed call made during it
        /// schedules no lookup. With no search centre, the text becomes empty.
        /// </summary>
        public void SetDirectionsFromCenterLocation()
        {
            loggingService.LogInfo();

            preventSearch = true;
            string locationString = GetLocationTextFromCoordinates(SearchCenterCoordinates);
            DirectionsFromText = locationString ?? string.Empty;
            preventSearch = false;
        }

        public void SetDirectionsToSelectedHotel()
        {
            loggingService.LogInfo();

            preventSearch = true;
            // The hotel address is only used when no route is shown, so an existing route's
            // destination is not overwritten.
            if (RouteResult == null)
            {
                DirectionsToText = hotelDataService?.SelectedHotel?.Address ?? string.Empty;
            }
            preventSearch = false;
        }

        public void OpenShareSection()
        {
            loggingService.LogInfo();

            // Toggles visibility, so calling it twice hides the link again.
            IsDirectionsLinkVisible = !IsDirectionsLinkVisible;
        }

        public void CloseDirectionsSection()
        {
            loggingService.LogInfo();

            // Cancels any request in progress. A ShowDirections call still waiting for the route
            // service then returns without writing its result.
            routeBuildingCancellationTokenSource.Cancel();

            IsDirectionsCopied = false;
            IsDirectionsLinkVisible = false;
            DirectionErrorMessages.Clear();

            RouteResult = null;
            // Cleared in place rather than replaced, because the view is bound to this instance.
            DrivingTime.Clear();
            RouteLink = string.Empty;

            IsDirectionsEnabled = false;
            IsAutocompletePopupVisible = false;
            IsClarifyingHeaderVisible = false;
            IsDirectionErrorMessagesVisible = false;

            // With both endpoints cleared, the next ShowDirections geocodes the typed texts.
            coordinatesTo = null;
            coordinatesFrom = null;
        }

        public void ClearDirectionsFromText()
        {
            loggingService.LogInfo();

            DirectionsFromText = string.Empty;
            // Dropping the exact point stops ShowDirections from using a location that no longer
            // matches the empty text.
            coordinatesFrom = null;
        }

        public void ClearDirectionsToText()
        {
            loggingService.LogInfo();

            DirectionsToText = string.Empty;
            coordinatesTo = null;
        }

        /// <summary>
        /// Validates both texts, resolves them to coordinates, requests a route and publishes the
        /// result. Each error is added to DirectionErrorMessages, whose change handler makes the
        /// error list visible.
        /// </summary>
        public async Task ShowDirections()
        {
            loggingService.LogInfo();

            // A new token is taken for each call and the previous one is cancelled. For example,
            // if Go is pressed twice, the first request's reply arrives with its token cancelled
            // and is discarded.
            ResetRouteBuildingCancellationToken();
            CancellationToken currentTaskToken = routeBuildingCancellationTokenSource.Token;

            ResetPopupsState();
            DirectionErrorMessages.Clear();

            if (string.IsNullOrEmpty(DirectionsFromText))
            {
                DirectionErrorMessages.Add("\"From\" location not populated.");
            }

            if (string.IsNullOrEmpty(DirectionsToText))
            {
                DirectionErrorMessages.Add("\"To\" location not populated.");
            }

            // Tracking is sent with the current error list before the early return, so failed
            // validations are recorded too.
            statisticTrackingService.TrackEvent(new RouteRequestedEventTracking
            {
                RouteStartLocation = DirectionsFromText,
                RouteEndLocation = DirectionsToText,
                DirectionsType = SelectedDirectionsType,
            }, DirectionErrorMessages);

            // Returning here leaves the Go button as it was.
            if (string.IsNullOrEmpty(DirectionsFromText) || string.IsNullOrEmpty(DirectionsToText))
            {
                return;
            }

            try
            {
                // Exact coordinates take priority. Otherwise the text is geocoded; a failed lookup
                // yields null and has already published HostErrorEvent inside
                // FindTheMostSuitableLocation.
                var directionsFrom = coordinatesFrom ?? FindTheMostSuitableLocation(DirectionsFromText)?.Coordinates;
                var directionsTo = coordinatesTo ?? FindTheMostSuitableLocation(DirectionsToText)?.Coordinates;

                if (directionsFrom == null)
                {
                    DirectionErrorMessages.Add("Couldn't find \"From\" location. Please correct and redo the search.");
                }

                if (directionsTo == null)
                {
                    DirectionErrorMessages.Add("Couldn't find \"To\" location. Please correct and redo the search.");
                }

                if (directionsTo == null || directionsFrom == null)
                {
                    return;
                }

                // Other calls and handlers can run while this awaits, which is why the token is
                // checked before anything is written.
                RouteResult result = await geoLocationService.GetRouteAsync(directionsFrom, directionsTo, UseKilometers, SelectedDirectionsType);

                // A cancelled request leaves the route, link and Go button untouched.
                if (currentTaskToken.IsCancellationRequested)
                {
                    return;
                }

                // Endpoint descriptions are replaced with the user's own text, so the route shows
                // what was typed instead of the service's description.
                if (!string.IsNullOrWhiteSpace(DirectionsFromText))
                {
                    result.Start.UpdateDescription(DirectionsFromText);
                }

                if (!string.IsNullOrWhiteSpace(DirectionsToText))
                {
                    result.End.UpdateDescription(DirectionsToText);
                }

                RouteResult = result;
                DrivingTime.Update(RouteResult.DrivingDistance, RouteResult.DrivingUnits, RouteResult.DrivingTime);
                RouteLink = RouteResult.Link;
                IsDirectionsCopied = false;
            }
            catch (GeoLocationServiceException ex)
            {
                loggingService.LogError(ex);

                // A request cancelled in the meantime does not clear the newer route or add an
                // error for it.
                if (!currentTaskToken.IsCancellationRequested)
                {
                    RouteResult = null;
                    RouteLink = null;
                    DrivingTime.Clear();
                    DirectionErrorMessages.Add("No route was found for the waypoints provided.");
                }
            }

            // Reached after a route or a route error. Go stays disabled until a text edit runs
            // TryEnableGoButton again.
            IsDirectionsGoButtonEnabled = false;
        }

        public void SwapDirections()
        {
            loggingService.LogInfo();

            // preventSearch stops the swapped assignments from scheduling autocomplete for either
            // field.
            preventSearch = true;
            DirectionErrorMessages.Clear();

            string temp = DirectionsFromText;
            DirectionsFromText = DirectionsToText;
            DirectionsToText = temp;

            preventSearch = false;
        }

        /// <summary>
        /// Editing the From text invalidates its exact point and clears errors. It schedules
        /// autocomplete for this field and then re-checks Go.
        /// </summary>
        public void DirectionsFromTextChanged()
        {
            loggingService.LogInfo();

            coordinatesFrom = null;
            DirectionErrorMessages.Clear();
            TextChanged(MapSearchActiveField.DirectionsFrom);
            TryEnableGoButton();
        }

        public void DirectionsToTextChanged()
        {
            loggingService.LogInfo();

            coordinatesTo = null;
            DirectionErrorMessages.Clear();
            TextChanged(MapSearchActiveField.DirectionsTo);
            TryEnableGoButton();
        }

        /// <summary>
        /// Entry point for edits in the main location box. It sets the active field to Location so
        /// that results are written back to LocationText.
        /// </summary>
        public void SearchTextChanged()
        {
            loggingService.LogInfo();

            TextChanged(MapSearchActiveField.Location);
        }

        /// <summary>
        /// Does nothing while the text guard is set. In similar-names mode the text is kept, but
        /// popups are still reset and the mode ends.
        /// </summary>
        public void ClearLocationText()
        {
            loggingService.LogInfo();

            if (preventChangingLocationText)
            {
                return;
            }

            if (!isSimilarNamesSearch)
            {
                LocationText = string.Empty;
            }

            ResetPopupsState();
            isSimilarNamesSearch = false;
        }

        /// <summary>
        /// The clear button lifts the text guard first, so an explicit clear always reaches
        /// ClearLocationText.
        /// </summary>
        public void ClearLocationTextByButton()
        {
            loggingService.LogInfo();

            preventChangingLocationText = false;
            ClearLocationText();
        }

        public void CloseNoSearchResultPopup()
        {
            loggingService.LogInfo();

            IsNoSearchResultsVisible = false;
        }

        /// <summary>
        /// Resolves a chosen autocomplete item and applies it to the field last edited. For the
        /// location box, it sends a hotel search by city. Lookup failures publish HostErrorEvent
        /// and leave searchedLocation null.
        /// </summary>
        public void ItemSelected(MapPlaceItem mapPlaceItem)
        {
            loggingService.LogInfo();

            preventSearch = true;
            // Counts this as one map command in the shared analytics object.
            AnalyticHelper.Analytic.MapCommandsCount += 1;

            DescriptiveLocation searchedLocation = null;
            try
            {
                searchedLocation = FindTheMostSuitableLocation(mapPlaceItem.Address, mapPlaceItem.PlaceID);
            }
            catch (Exception e)
            {
                Tracker.TrackError(e, nameof(MapSearchViewModel));
                loggingService.LogError(e);
                loggingService.LogInfo($"{nameof(HostErrorEvent)} has been PublishOnUIThread. Message: {e.Message}");
                eventAggregator.PublishOnUIThread(new HostErrorEvent(e.Message));
            }

            switch (mapSearchActiveField)
            {
                case MapSearchActiveField.Location:
                    LocationText = mapPlaceItem.Address;

                    // Returns before ResetStates, because ResetStates would hide the no-results
                    // popup just shown.
                    if (searchedLocation == null)
                    {
                        IsNoSearchResultsVisible = true;
                        preventSearch = false;
                        return;
                    }

                    // Guards the new text so that hotel-unselect or clear events raised by the
                    // search do not overwrite it.
                    preventChangingLocationText = true;
                    eventAggregator.PublishOnUIThread(new HotelsSearchByLocationRequestedEvent(
                        searchedLocation,
                        SearchTypes.SearchByCity,
                        IsSimilarNamesSearch));
                    preventIsSimilarNamesSearchChanging = false;
                    break;
                case MapSearchActiveField.DirectionsFrom:
                    // Only the text is set here. ShowDirections geocodes it later unless exact
                    // coordinates are present.
                    DirectionsFromText = mapPlaceItem.Address;
                    break;
                case MapSearchActiveField.DirectionsTo:
                    DirectionsToText = mapPlaceItem.Address;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Hides popups and lifts both preventShowPopup and preventSearch once the choice has
            // been applied.
            ResetStates();
        }

        /// <summary>
        /// Recomputes the search centre from address parameters. It skips the work when the
        /// parameters and coordinates equal the last ones, or when there is nothing to compute
        /// from.
        /// </summary>
        public void UpdateSearchCenterCoordinates(IAddressParameters addressParameters)
        {
            loggingService.LogInfo();

            if ((currentAddressParameters != null && currentAddressParameters.Equals(addressParameters) &&
                Equals(SearchCenterCoordinates, locationDescriptionService?.SearchCoordinates)) ||
                (addressParameters == null || locationDescriptionService == null))
            {
                return;
            }

            // When any of these combinations holds, no lookup is made and the centre becomes null.
            // For example, IsAddressDefined together with HasReferencePoint gives true, so
            // IsSearchCenterCoordinatesDisplayed ends up false.
            bool isNotAddSearch = (locationDescriptionService.HasReferencePoint && !addressParameters.IsSimilarNamesSearch &&
                                   locationDescriptionService.SearchCoordinates == null &&
                                   launchParametersService?.LaunchParameters?.GdsProvider == "1P") ||
                                  (addressParameters.IsAddressDefined && locationDescriptionService.HasReferencePoint) ||
                                  (addressParameters.IsAddressDefined && addressParameters.IsSimilarNamesSearch);

            IGeoCoordinates searchCenterCoordinatesNew = null;

            // Sources are tried in order: accurate service coordinates, address line, reference
            // point, postal code, then any service coordinates. The first one that applies wins.
            if (!isNotAddSearch)
            {
                try
                {
                    if (locationDescriptionService.HasAccurateSearchCoordinates && locationDescriptionService.SearchCoordinates != null)
                    {
                        searchCenterCoordinatesNew = locationDescriptionService.SearchCoordinates;
                    }
                    else if (!string.IsNullOrWhiteSpace(addressParameters.AddressLine))
                    {
                        searchCenterCoordinatesNew = geoLocationService.FindLocationCoordinates(addressParameters.AddressLine);
                    }
                    else if (locationDescriptionService.HasReferencePoint && !addressParameters.IsSimilarNamesSearch)
                    {
                        searchCenterCoordinatesNew = geoLocationService.FindReferencePointCoordinates(addressParameters.SearchReferencePoint);
                    }
                    else if (!string.IsNullOrWhiteSpace(addressParameters.PostalCode))
                    {
                        searchCenterCoordinatesNew = geoLocationService.FindLocationCoordinates(addressParameters.FormattedPostalCode);
                    }
                    else if (locationDescriptionService.SearchCoordinates != null)
                    {
                        searchCenterCoordinatesNew = locationDescriptionService.SearchCoordinates;
                    }
                }
                catch (Exception e)
                {
                    Tracker.TrackError(e, nameof(MapSearchViewModel));
                    loggingService.LogError(e);
                    loggingService.LogInfo($"{nameof(HostErrorEvent)} has been PublishOnUIThread. Message {e.Message}");
                    eventAggregator.PublishOnUIThread(new HostErrorEvent(e.Message));
                }
            }

            // Stores the Clone() result so that the next call can compare against it.
            currentAddressParameters = addressParameters.Clone();
            SetCurrentSearchLocationAddress();
            IsSearchCenterCoordinatesDisplayed = searchCenterCoordinatesNew != null;
            // The service's SearchCoordinates is overwritten with the same value, including null.
            // This keeps the equality check at the top consistent on the next call.
            SearchCenterCoordinates = searchCenterCoordinatesNew;
            if (locationDescriptionService != null)
            {
                locationDescriptionService.SearchCoordinates = searchCenterCoordinatesNew;
            }
        }

        /// <summary>
        /// Shows the data service's current address in the box. Popups are only reset when no
        /// similar-names search is active and no results are listed.
        /// </summary>
        public void UpdateCurrentAddress()
        {
            loggingService.LogInfo();

            SetCurrentAddress(hotelDataService.CurrentAddressParameters);

            if (!IsSimilarNamesSearch && !LocationSearchResults.Any())
            {
                ResetStates();
            }
        }

        /// <summary>
        /// Handles three paths in turn: confirming a similar-names popup, sending a three-letter
        /// code as a terminal search, and running an immediate autocomplete lookup and acting on
        /// the number of results.
        /// </summary>
        public void EnterPressed()
        {
            loggingService.LogInfo();

            if (string.IsNullOrWhiteSpace(LocationText))
            {
                return;
            }

            // If the text is unchanged since the similar-names response, the best matching result
            // is used, or the first one if none match. If the user has edited the text, the typed
            // text itself becomes the item.
            if (IsAutocompletePopupVisible && IsSimilarNamesSearch)
            {
                MapPlaceItem mapPlaceItem = new MapPlaceItem(LocationText);

                if (LocationText == similarNamesSearchText)
                {
                    string suitableLocation = GetFirstSuitableLocation(LocationText);
                    mapPlaceItem = string.IsNullOrWhiteSpace(suitableLocation) ? LocationSearchResults.FirstOrDefault() : new MapPlaceItem(suitableLocation);
                }

                ItemSelected(mapPlaceItem);
                return;
            }

            ResetStates();
            preventSearch = true;
            AnalyticHelper.Analytic.MapCommandsCount += 1;

            isSimilarNamesSearch = false;
            preventIsSimilarNamesSearchChanging = false;
            if (LocationText.Length == LettersCountForHoaSearch)
            {
                preventShowPopup = true;
                preventChangingLocationText = true;
                // The string is exactly three characters long, so a match means all three are
                // ASCII letters. For example, "ABC" passes, while "A1C" publishes an error and
                // releases every guard.
                Regex regex = new Regex("[A-Za-z]{3}");
                if (!regex.IsMatch(LocationText))
                {
                    loggingService.LogInfo($"{nameof(TerminalErrorMessageEvent)} has been PublishOnUIThread. Message: Invalid location code");
                    eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent("Invalid location code"));
                    preventShowPopup = false;
                    preventChangingLocationText = false;
                    preventSearch = false;
                    return;
                }

                loggingService.LogInfo($"{nameof(HotelsSearchByLocationRequestedEvent)} has been PublishOnUIThread. " +
                                       $"{nameof(LocationText)}: {LocationText.ToUpper()}. {nameof(SearchTypes.FromTerminal)}");
                // Sent in upper case. preventShowPopup and preventChangingLocationText stay set so
                // that the search's own events do not reopen popups or replace the text.
                eventAggregator.PublishOnUIThread(new HotelsSearchByLocationRequestedEvent(LocationText.ToUpper(), SearchTypes.FromTerminal, false));
                return;
            }

            // Called directly, bypassing the timer and preventSearch. preventShowPopup was cleared
            // by ResetStates above, so results are loaded.
            SearchLocations();

            var locations = LocationSearchResults.ToList();
            string firstSuitableLocation = GetFirstSuitableLocation(LocationText);
            MapPlaceItem suitablePlaceItem = string.IsNullOrWhiteSpace(firstSuitableLocation) ? locations.FirstOrDefault() : new MapPlaceItem(firstSuitableLocation);
            // With no results, the no-results popup is shown. With one result, that place is
            // resolved and searched directly. With several, the best match goes through
            // ItemSelected.
            if (locations.Count == 0)
            {
                IsNoSearchResultsVisible = true;
                preventSearch = false;
            }
            else if (locations.Count == 1)
            {
                DescriptiveLocation searchedLocation = FindTheMostSuitableLocation(suitablePlaceItem.Address, suitablePlaceItem.PlaceID);

                if (searchedLocation == null)
                {
                    IsNoSearchResultsVisible = true;
                    preventSearch = false;
                    return;
                }

                preventShowPopup = true;
                preventChangingLocationText = true;
                loggingService.LogInfo($"{nameof(HotelsSearchByLocationRequestedEvent)} has been PublishOnUIThread. " +
                                       $"{nameof(LocationText)}: {LocationText.ToUpper()}. {nameof(SearchTypes.FromTerminal)}");
                eventAggregator.PublishOnUIThread(new HotelsSearchByLocationRequestedEvent(searchedLocation, SearchTypes.SearchByCity, false));
                // The text is assigned after the guard is set, so it survives the events raised by
                // the published search.
                LocationText = suitablePlaceItem.Address;
            }
            else if (!string.IsNullOrEmpty(suitablePlaceItem?.Address))
            {
                ItemSelected(suitablePlaceItem);
            }
        }

        /// <summary>
        /// Copies the current route link to the clipboard. IsDirectionsCopied is reset when a new
        /// route arrives or directions close.
        /// </summary>
        public void CopyBingLink()
        {
            loggingService.LogInfo();

            if (string.IsNullOrEmpty(RouteLink))
            {
                return;
            }

            System.Windows.Clipboard.SetText(RouteLink);
            IsDirectionsCopied = true;
        }

        /// <summary>
        /// Searches hotels around a map point. It first checks provider access, then
        /// reverse-geocodes the point and sends a coordinate search. Any exception becomes a
        /// HostErrorEvent.
        /// </summary>
        public void SearchByCoordinates(CoordinateEventArgs coordinates)
        {
            loggingService.LogInfo($"Coordinates: {coordinates.GeoCoordinates}");

            try
            {
                if (!searchService.CheckProviderAccessibility())
                {
                    loggingService.LogInfo($"{nameof(TerminalErrorMessageEvent)} has been PublishOnUIThread. SignInErrorMessage");
                    eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent("YOU HAVE SIGNED OUT OR YOUR SESSION HAS EXPIRED. PLEASE RETURN TO SMARTPOINT TO SINE IN"));
                    return;
                }

                DescriptiveLocation foundLocation = geoLocationService.FindLocationByCoordinates(coordinates.GeoCoordinates);
                // The clicked point replaces whatever coordinates the reverse lookup returned, so
                // the search centres on the exact click.
                foundLocation.Coordinates = coordinates.GeoCoordinates;

                loggingService.LogInfo($"{nameof(HotelsSearchByLocationRequestedEvent)} has been PublishOnUIThread. {nameof(foundLocation)}: {foundLocation}");
                eventAggregator.PublishOnUIThread(new HotelsSearchByLocationRequestedEvent(foundLocation, SearchTypes.ByCoordinates, false));

                // The guards are set before the text is assigned, so the popup stays closed and
                // later unselect events keep this address.
                preventShowPopup = true;
                preventChangingLocationText = true;
                LocationText = foundLocation.AddressLine;
            }
            catch (Exception e)
            {
                loggingService.LogError(e);
                Tracker.TrackError(e, nameof(MapSearchViewModel));
                loggingService.LogInfo($"{nameof(HostErrorEvent)} has been sent");
                eventAggregator.PublishOnUIThread(new HostErrorEvent(e.Message));
            }
        }

        /// <summary>
        /// Shows a similar-names response in the search box and immediately looks it up, using the
        /// current city as a hint.
        /// </summary>
        public void Handle(SimilarNamesResponseReceivedEvent message)
        {
            loggingService.LogInfo($"{nameof(SimilarNamesResponseReceivedEvent)}. {nameof(message.LocationString)}: {message.LocationString}");

            ResetPopupsState();

            preventSearch = true;
            LocationText = message.LocationString;
            similarNamesSearchText = message.LocationString;

            FocusSearchField();

            // With this guard set, SearchTextChanged keeps similar-names mode. With preventSearch
            // still true, it records the Location field without scheduling a timer lookup.
            preventIsSimilarNamesSearchChanging = true;
            isSimilarNamesSearch = true;
            SearchTextChanged();

            preventSearch = false;

            string cityNameHint = hotelDataService.CurrentAddressParameters?.City;
            // Queries at once with the city hint. For example, City "Paris" and text "Hilton" send
            // "PARIS Hilton".
            SearchLocations(cityNameHint);
        }

        public void Handle(TerminalCommandEnteredEvent message)
        {
            loggingService.LogInfo(nameof(TerminalCommandEnteredEvent));

            ResetPopupsState();
            isSimilarNamesSearch = false;
        }

        /// <summary>
        /// Puts the selected hotel's address in the box. While no route is shown, it also makes the
        /// hotel the exact directions destination.
        /// </summary>
        public async Task Handle(HotelSelectedEvent message)
        {
            loggingService.LogInfo(nameof(HotelSelectedEvent));

            preventSearch = true;
            HotelInfoDisplayModel hotel = hotelDataService.SelectedHotel;
            if (hotel != null)
            {
                LocationText = hotel.Address;
                // HasCoordinates is checked first because latitude and longitude are read through
                // .Value.
                if (hotel.Location.HasCoordinates && RouteResult == null)
                {
                    coordinatesTo = new GeoCoordinates(hotel.Location.Latitude.Value, hotel.Location.Longitude.Value);
                    DirectionsToText = hotel.Address;
                }
            }
            ResetStates();
        }

        public void Handle(HotelsLoadMoreRequestedEvent message)
        {
            loggingService.LogInfo(nameof(HotelsLoadMoreRequestedEvent));

            // The map is disabled while more hotels load. HotelLoadingCompletedEvent or
            // HotelsUpdatedEvent turns it back on.
            IsMapEnabled = false;
        }

        public void Handle(HotelLoadingCompletedEvent message)
        {
            loggingService.LogInfo(nameof(HotelLoadingCompletedEvent));
            loggingService.LogInfo();

            IsMapEnabled = true;
        }

        public void Handle(TerminalHotelsLoadRequestedEvent message)
        {
            loggingService.LogInfo(nameof(TerminalHotelsLoadRequestedEvent));

            IsMapEnabled = false;
        }

        public void Handle(HotelsUpdatedEvent message)
        {
            loggingService.LogInfo(nameof(HotelsUpdatedEvent));

            IsMapEnabled = true;
        }

        public void Handle(HotelsSearchStartedEvent message)
        {
            loggingService.LogInfo(nameof(HotelsSearchStartedEvent));

            // A new search closes directions, which cancels any route request. preventShowPopup
            // then makes a lookup already scheduled return without showing results.
            CloseDirectionsSection();
            IsMapEnabled = false;
            ResetPopupsState();
            preventShowPopup = true;
        }

        public void Handle(HotelsSearchResetEvent message)
        {
            loggingService.LogInfo(nameof(HotelsSearchResetEvent));

            // Resets only for the listed search types or a nearby-hotel search. Other reset
            // messages are ignored.
            if (message?.UpcomingSearchType == SearchTypes.FromTerminal || message?.UpcomingSearchType == SearchTypes.SearchByCoordinates || message?.NearbySearchHotel != null)
            {
                CloseDirectionsSection();
                ResetStates();
                ClearMapForm();
                // Sending true then false gives the view a pulse to reset the map without leaving
                // the flag set.
                ResetMap = true;
                ResetMap = false;

                preventShowPopup = preventSearch = true;
                // Both guards are held so that the new text neither schedules autocomplete nor
                // shows a popup.
                LocationText = message?.NearbySearchHotel == null ? string.Empty : message.NearbySearchHotel.Address;
                preventShowPopup = preventSearch = false;
            }
        }

        public void Handle(AdsSizeChangedEvent message)
        {
            loggingService.LogInfo($"{nameof(AdsSizeChangedEvent)}. {nameof(AdvertisementPadding)}: {message.Height}");
            AdvertisementPadding = message.Height;
        }

        public void Handle(BookingWindowOpenEvent message)
        {
            loggingService.LogInfo(nameof(BookingWindowOpenEvent));
            // Closes map popups so they do not stay open over the window being opened.
            ResetPopupsState();
        }

        public void Handle(RoomsAndMoreWindowOpenEvent message)
        {
            loggingService.LogInfo(nameof(RoomsAndMoreWindowOpenEvent));
            ResetPopupsState();
        }

        public void Handle(HelpDocumentOpenEvent message)
        {
            loggingService.LogInfo(nameof(HelpDocumentOpenEvent));
            ResetPopupsState();
        }

        /// <summary>
        /// Requests the route again only when directions are open and a route is shown, for example
        /// after the distance units change.
        /// </summary>
        public async Task RecalculateDistance()
        {
            loggingService.LogInfo();

            if (!IsDirectionsEnabled || RouteResult == null)
            {
                return;
            }

            await ShowDirections();
        }

        public void SearchFieldLostFocus()
        {
            loggingService.LogInfo();

            IsFocused = false;
        }

        /// <summary>
        /// Hides all popups and lifts the search guard. Callers use it as the final step after text
        /// has been applied in code.
        /// </summary>
        public void ResetStates()
        {
            loggingService.LogInfo();

            ResetPopupsState();
            preventSearch = false;
        }

        /// <summary>
        /// Restores LocationText from the last search parameters when a hotel is deselected, unless
        /// the text is guarded after a search.
        /// </summary>
        public async Task Handle(HotelUnselectedEvent message)
        {
            loggingService.LogInfo(nameof(HotelUnselectedEvent));

            if (preventChangingLocationText)
            {
                return;
            }

            SetCurrentSearchLocationAddress();
            ResetStates();
        }

        /// <summary>
        /// Clears the search centre, stored parameters, results and errors, and disables the map.
        /// The final ClearLocationText still honours the text guard and similar-names mode.
        /// </summary>
        public void ClearMapForm()
        {
            loggingService.LogInfo();

            IsMapEnabled = false;
            IsSearchCenterCoordinatesDisplayed = false;
            SearchCenterCoordinates = null;
            currentAddressParameters = null;
            LocationSearchResults.Clear();
            DirectionErrorMessages.Clear();
            ClearLocationText();
        }

        /// <summary>
        /// Fills From by reverse-geocoding a map point and keeps that point as the exact start. A
        /// route is requested once both ends have text.
        /// </summary>
        public async Task SelectDirectionsFrom(CoordinateEventArgs coordinates)
        {
            loggingService.LogInfo($"Coordinates: {coordinates.GeoCoordinates}");

            await SelectDirections(() =>
            {
                DirectionsFromText = GetLocationTextFromCoordinates(coordinates.GeoCoordinates);
                coordinatesFrom = coordinates?.GeoCoordinates;
            });
        }

        public async Task SelectDirectionsTo(CoordinateEventArgs coordinates)
        {
            loggingService.LogInfo($"Coordinates: {coordinates.GeoCoordinates}");

            await SelectDirections(() =>
            {
                DirectionsToText = GetLocationTextFromCoordinates(coordinates.GeoCoordinates);
                coordinatesTo = coordinates?.GeoCoordinates;
            });
        }

        /// <summary>
        /// Takes From directly from a supplied location's address and coordinates, with no reverse
        /// lookup.
        /// </summary>
        public async Task SelectDirectionsFromAddress(DescriptiveLocationEventArgs location)
        {
            loggingService.LogInfo($"{nameof(location.Location.AddressLine)}: {location.Location.AddressLine}; {nameof(location.Location.Coordinates)}: {location.Location.Coordinates}");

            await SelectDirections(() =>
            {
                DirectionsFromText = location.Location.AddressLine;
                coordinatesFrom = location.Location.Coordinates;
            });
        }

        public async Task SelectDirectionsToAddress(DescriptiveLocationEventArgs location)
        {
            loggingService.LogInfo($"{nameof(location.Location.AddressLine)}: {location.Location.AddressLine}; {nameof(location.Location.Coordinates)}: {location.Location.Coordinates}");

            await SelectDirections(() =>
            {
                DirectionsToText = location.Location.AddressLine;
                coordinatesTo = location.Location.Coordinates;
            });
        }

        /// <summary>
        /// Switching the mode clears old errors and requests a new route right away when both ends
        /// have text.
        /// </summary>
        public async Task DirectionsTypeButtonPressed(DirectionsType directionsType)
        {
            loggingService.LogInfo($"Route directions type: {directionsType}");

            SelectedDirectionsType = directionsType;
            DirectionErrorMessages.Clear();

            if (string.IsNullOrEmpty(DirectionsFromText) || string.IsNullOrEmpty(DirectionsToText))
            {
                return;
            }

            await ShowDirections();
        }

        public void Dispose()
        {
            loggingService.LogInfo();

            // Releases the current token source.
            routeBuildingCancellationTokenSource.Dispose();
        }

        /// <summary>
        /// Raises PropertyChanged. With no argument, the compiler supplies the calling property's
        /// name.
        /// </summary>
        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Private methods

        /// <summary>
        /// Runs the given assignment with preventSearch held, so setting text in code schedules no
        /// autocomplete. It then builds the route if both ends are filled.
        /// </summary>
        private async Task SelectDirections(Action assignAddress)
        {
            loggingService.LogInfo();

            preventSearch = true;
            DirectionErrorMessages.Clear();

            assignAddress.Invoke();

            preventSearch = false;

            if (string.IsNullOrEmpty(DirectionsFromText) || string.IsNullOrEmpty(DirectionsToText))
            {
                return;
            }

            await ShowDirections();
        }

        /// <summary>
        /// Does nothing when the unit is unchanged. Otherwise it stores the unit and recalculates
        /// the route, if one is shown.
        /// </summary>
        public async Task UpdateDistanceUnits(bool useKm)
        {
            loggingService.LogInfo($"UseKm: {useKm}");

            if (UseKilometers == useKm)
            {
                return;
            }

            UseKilometers = useKm;
            await RecalculateDistance();
        }

        /// <summary>
        /// Enables Go only when both direction texts contain something other than whitespace.
        /// </summary>
        private void TryEnableGoButton()
        {
            loggingService.LogInfo();

            IsDirectionsGoButtonEnabled = !string.IsNullOrWhiteSpace(DirectionsToText) && !string.IsNullOrWhiteSpace(DirectionsFromText);
        }

        /// <summary>
        /// Returns null for no coordinates. If the reverse lookup throws, it returns "latitude,
        /// longitude" text instead. The cast passes null when the coordinates are not a
        /// GeoCoordinates instance.
        /// </summary>
        private string GetLocationTextFromCoordinates(IGeoCoordinates coordinates)
        {
            loggingService.LogInfo();

            if (coordinates == null)
            {
                return null;
            }

            try
            {
                return geoLocationService.FindLocationByCoordinates(coordinates as GeoCoordinates).AddressLine;
            }
            catch (Exception e)
            {
                loggingService.LogError(e);
                return $"{coordinates.Latitude}, {coordinates.Longitude}";
            }
        }

        /// <summary>
        /// Wraps the service lookup. Any exception is tracked, logged and published as
        /// HostErrorEvent, and the caller receives null instead of the exception.
        /// </summary>
        private DescriptiveLocation FindTheMostSuitableLocation(string text, string placeId = null)
        {
            loggingService.LogInfo($"Text: {text}");

            DescriptiveLocation foundLocation = null;
            try
            {
                foundLocation = geoLocationService.FindTheMostSuitableLocation(text, placeId);
            }
            catch (Exception e)
            {
                Tracker.TrackError(e, nameof(MapSearchViewModel));
                loggingService.LogError(e);
                loggingService.LogInfo($"{nameof(HostErrorEvent)} has been PublishOnUIThread. Message: {e.Message}");
                eventAggregator.PublishOnUIThread(new HostErrorEvent(e.Message));
            }

            return foundLocation;
        }

        /// <summary>
        /// Runs the autocomplete lookup for the active field and publishes the results, or the
        /// no-results state, through the dispatcher.
        /// </summary>
        private void SearchLocations(string cityNameHint = null)
        {
            loggingService.LogInfo();

            if (preventShowPopup)
            {
                IsAutocompletePopupVisible = false;

                return;
            }

            // Only the location box gets the city prefix. The directions fields send their text as
            // typed.
            SearchedLocationText = mapSearchActiveField == MapSearchActiveField.Location ? GetSearchLocationString(cityNameHint, LocationText) :
                                   mapSearchActiveField == MapSearchActiveField.DirectionsTo ? DirectionsToText : DirectionsFromText;

            List<MapPlaceItem> locations = null;
            try
            {
                locations = geoLocationService.FindPlacesForAutocomplete(SearchedLocationText);
            }
            catch (Exception e)
            {
                Tracker.TrackError(e, nameof(MapSearchViewModel));
                loggingService.LogError(e);
                loggingService.LogInfo($"{nameof(HostErrorEvent)} has been PublishOnUIThread");
                eventAggregator.PublishOnUIThread(new HostErrorEvent(e.Message));
            }

            // Checked again after the lookup, so a guard set while it ran, for example by
            // HotelsSearchStartedEvent, still suppresses the popup. It also releases the text
            // guard.
            if (preventShowPopup)
            {
                preventChangingLocationText = false;
                IsAutocompletePopupVisible = false;
                return;
            }

            // Collection and popup changes are made through the dispatcher service rather than
            // directly.
            applicationDispatcherService.Invoke(() =>
            {
                IsClarifyingHeaderVisible = false;
                LocationSearchResults.Clear();
                if (locations != null)
                {
                    foreach (MapPlaceItem location in locations)
                    {
                        LocationSearchResults.Add(location);
                    }
                }

                // Exactly one of the two popups is shown, depending on whether any place was
                // found.
                if (LocationSearchResults.Count > 0)
                {
                    IsNoSearchResultsVisible = false;
                    IsAutocompletePopupVisible = true;
                }
                else
                {
                    IsAutocompletePopupVisible = false;
                    IsNoSearchResultsVisible = true;
                }
            });
        }

        /// <summary>
        /// Decides whether an edit in the given field should start a lookup. Empty text resets
        /// popups, text shorter than the minimum hides the popup, and otherwise the timer is
        /// scheduled unless preventSearch is held.
        /// </summary>
        private void TextChanged(MapSearchActiveField activeField)
        {
            loggingService.LogInfo($"{nameof(MapSearchActiveField)}: {activeField}");

            mapSearchActiveField = activeField;
            string text;
            switch (activeField)
            {
                case MapSearchActiveField.Location:
                    text = LocationText;
                    break;
                case MapSearchActiveField.DirectionsFrom:
                    text = DirectionsFromText;
                    break;
                case MapSearchActiveField.DirectionsTo:
                    text = DirectionsToText;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(activeField), activeField, null);
            }

            // Any edit releases the text guard, so later unselect events may restore the search
            // address again.
            preventChangingLocationText = false;
            if (!preventIsSimilarNamesSearchChanging)
            {
                isSimilarNamesSearch = false;
            }

            if (string.IsNullOrEmpty(text))
            {
                ResetPopupsState();
                return;
            }

            if (text.Length < MinLettersCountForAutocomplete)
            {
                IsAutocompletePopupVisible = false;
                return;
            }

            if (!preventSearch)
            {
                scheduler.ScheduleNextCallback(FilterCallbackName, TimeSpan.FromMilliseconds(SearchKeystrokeTimeoutMilliseconds));
            }
        }

        /// <summary>
        /// Clears results and hides every popup. It also lifts preventShowPopup, so the next lookup
        /// may show results again.
        /// </summary>
        private void ResetPopupsState()
        {
            loggingService.LogInfo();

            LocationSearchResults.Clear();
            IsAutocompletePopupVisible = false;
            IsNoSearchResultsVisible = false;
            IsClarifyingHeaderVisible = false;
            preventShowPopup = false;
        }

        private void FocusSearchField()
        {
            loggingService.LogInfo();

            loggingService.LogInfo($"{nameof(SetIsLoadingEvent)} has been PublishOnUIThread with False value");
            // Clears the loading indicator before focusing, so the box is usable at once.
            eventAggregator.PublishOnUIThread(new SetIsLoadingEvent(false));

            IsMapEnabled = true;
            IsFocused = true;
        }

        /// <summary>
        /// Picks the listed address that starts with the typed text followed by a comma or space,
        /// or else the first listed address. It returns it only if FindLocations finds at least one
        /// match for it.
        /// </summary>
        private string GetFirstSuitableLocation(string addressText)
        {
            loggingService.LogInfo();

            char[] charArr = { ',', ' ' };
            string locationOriginal = null;
            addressText = (addressText ?? string.Empty).Trim();
            if (addressText.Length == 0)
            {
                return null;
            }

            foreach (MapPlaceItem location in LocationSearchResults)
            {
                // For example, with "Paris" typed and results "Parisot, FR" and "Paris, France",
                // only the second starts with "Paris," or "Paris ", so it is chosen.
                if (charArr.Any(s => location.Address.IndexOf(addressText + s, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    locationOriginal = location.Address;
                    break;
                }
            }

            locationOriginal = locationOriginal ?? LocationSearchResults.FirstOrDefault()?.Address;
            if (string.IsNullOrWhiteSpace(locationOriginal))
            {
                return null;
            }

            string suitableLocation = null;
            try
            {
                // A failed or empty check returns null, so callers fall back to the first result.
                suitableLocation = geoLocationService.FindLocations(locationOriginal)?.Count > 0 ? locationOriginal : null;
            }
            catch (Exception e)
            {
                Tracker.TrackError(e, nameof(MapSearchViewModel));
                loggingService.LogError(e);
                loggingService.LogInfo($"{nameof(HostErrorEvent)} has been sent");
                eventAggregator.PublishOnUIThread(new HostErrorEvent(e.Message));
            }

            return suitableLocation;
        }

        private void SetCurrentSearchLocationAddress()
        {
            loggingService.LogInfo();

            SetCurrentAddress(currentAddressParameters);
        }

        /// <summary>
        /// Writes the best available label for the parameters into LocationText, with searching
        /// suppressed. Null parameters leave the text unchanged.
        /// </summary>
        private void SetCurrentAddress(IAddressParameters addressParameters)
        {
            loggingService.LogInfo();

            if (addressParameters == null)
            {
                return;
            }

            preventSearch = true;
            string currentLocation = string.Empty;
            // Priority order: address line, city plus reference point, postal code, search
            // location code, city code, then city. If none is present, the text becomes empty.
            if (!string.IsNullOrWhiteSpace(addressParameters.AddressLine))
            {
                currentLocation = addressParameters.AddressLine;
            }
            else if (locationDescriptionService.HasReferencePoint)
            {
                currentLocation = GetSearchLocationString(addressParameters.City, addressParameters.ReferencePoint);
            }
            else if (!string.IsNullOrWhiteSpace(addressParameters.FormattedPostalCode))
            {
                currentLocation = addressParameters.FormattedPostalCode;
            }
            else if (!string.IsNullOrWhiteSpace(addressParameters.SearchLocationCode))
            {
                currentLocation = addressParameters.SearchLocationCode;
            }
            else if (!string.IsNullOrWhiteSpace(addressParameters.CityCode))
            {
                currentLocation = addressParameters.CityCode;
            }
            else if (!string.IsNullOrWhiteSpace(addressParameters.City))
            {
                currentLocation = addressParameters.City;
            }

            LocationText = currentLocation;
            preventSearch = false;
        }

        /// <summary>
        /// Prefixes the location with the upper-cased city unless the location already equals the
        /// city. For example, "Paris" and "Eiffel Tower" give "PARIS Eiffel Tower", while "Paris"
        /// and " paris " return " paris ".
        /// </summary>
        private static string GetSearchLocationString(string cityName, string location)
        {
            if (string.IsNullOrWhiteSpace(cityName))
            {
                return location;
            }

            cityName = cityName.ToUpper();
            if (location.Trim().Equals(cityName, StringComparison.InvariantCultureIgnoreCase))
            {
                return location;
            }

            return $"{cityName} {location}";
        }

        /// <summary>
        /// Shows the error list whenever it has entries and hides the other popups then, so they do
        /// not overlap. An empty list hides the errors again.
        /// </summary>
        private void DirectionErrorMessages_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            loggingService.LogInfo();

            if (!(sender is ObservableCollection<string> sourceCollection))
            {
                return;
            }

            IsDirectionErrorMessagesVisible = sourceCollection.Count > 0;
            if (IsDirectionErrorMessagesVisible)
            {
                IsNoSearchResultsVisible = false;
                IsAutocompletePopupVisible = false;
            }
        }

        /// <summary>
        /// Cancels and disposes the old source before creating a new one. A request still holding
        /// the old token then sees cancellation after its await.
        /// </summary>
        private void ResetRouteBuildingCancellationToken()
        {
            loggingService.LogInfo();

            routeBuildingCancellationTokenSource?.Cancel();
            routeBuildingCancellationTokenSource?.Dispose();
            routeBuildingCancellationTokenSource = new CancellationTokenSource();
        }
        #endregion
    }
}
