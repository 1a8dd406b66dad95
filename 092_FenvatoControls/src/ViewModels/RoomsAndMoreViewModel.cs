/*
 * Opens the hotel search dialog when a RoomsAndMoreWindowOpenEvent arrives and, when the dialog
 * reports true, turns the current search parameters into a search address, raises
 * NavigationRequested with it and records an opening analytics event. The dialog window is
 * attached through SetWindow, which hooks its Closing event. That handler saves the window state
 * through the state service and detaches the window. Refresh, forward and back are only forwarded
 * as events for a listener to act on. A CloseShellEvent closes whatever window is attached at that
 * moment.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using Fenvato.Controls.Views;
using Fenvato.Core.Tracking;
using Fenvato.Core.Tracking.Events;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using System.Runtime.CompilerServices;
using Fenvato.Controls.Events.Args;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Core.Domain;
using Fenvato.DataServices.NewSearchBookService.Search;
using Fenvato.Controls.Events.ViewModelEvents.ShellStateEvents;
using System.Linq;

namespace Fenvato.Controls.ViewModels
{
  /// <summary>
  /// The purpose of this class is to handle communication between user interface
  /// and Service layer (RoomsAndMoreService)
  /// </summary>
  public class RoomsAndMoreViewModel
    : IHandle<RoomsAndMoreWindowOpenEvent>, IHandle<CloseShellEvent>, INotifyPropertyChanged {

    # region fields

    /// <summary>
    /// Zero-padded year-month-day, used for both the check-in and the check-out query values.
    /// </summary>
    private const string RoomsAndMoreApiDateFormat = "yyyy-MM-dd";
    private const string RoomsAndMoreUriPath = "/hotel/search";
    private const string BlankPageAddress = "about:blank";
    private const string RoomsAndMoreBaseApiAddress = "https://www.hotel-portal.example";

    private readonly ISearchService searchService;
    private readonly IEventAggregator eventAggregator;
    private readonly IStatisticTrackingService statisticTrackingService;
    private readonly IWindowManager windowManager;
    private readonly IHotelRetailStateService hotelRetailStateService;
    private readonly ILoggingService loggingService;

    /// <summary>
    /// Backing field for CurrentWindow. It is null whenever no window is attached, and the
    /// subscribe and unsubscribe helpers and CloseShellEvent handling all test for that.
    /// </summary>
    private Window rnmWindow;

    #endregion fields

    #region constructors

    public RoomsAndMoreViewModel(IEventAggregator eventAggregator,
                                 ISearchService searchService,
                                 IStatisticTrackingService statisticTrackingService,
                                 IWindowManager windowManager,
                                 IHotelRetailStateService hotelRetailStateService,
                                 ILoggingService loggingService) {
      this.eventAggregator = eventAggregator;
      this.searchService = searchService;
      this.statisticTrackingService = statisticTrackingService;
      this.windowManager = windowManager;
      this.hotelRetailStateService = hotelRetailStateService;
      this.loggingService = loggingService;

      // This subscription is what routes both event types to the Handle methods below. Nothing in
      // this class unsubscribes.
      eventAggregator.Subscribe(this);
    }

    #endregion constructors

    #region events

    /// <summary>
    /// The view model only signals these requests. Whoever subscribes does the actual browsing.
    /// </summary>
    public event EventHandler<NavigationRequestedEventArgs> NavigationRequested;

    public event EventHandler RefreshPageRequested;

    public event EventHandler NavigationForwardRequested;

    public event EventHandler NavigationBackwardRequested;

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion events

    #region properties

    public HotelRetailWindowState InitialState {
      // InitialState and CurrentState read the same key from the service's initial and current
      // snapshots.
      get { return hotelRetailStateService.InitialState.WindowStates["RoomsAndMoreWindowState"]; }
    }

    public HotelRetailWindowState CurrentState {
      get { return hotelRetailStateService.CurrentState.WindowStates["RoomsAndMoreWindowState"]; }
    }

    public Window CurrentWindow {
      get { return rnmWindow; }
      // PropertyChanged is raised only when a different window reference is assigned.
      private set {
        if (rnmWindow == value)
          return;

        rnmWindow = value;
        OnPropertyChanged();
      }
    }

    #endregion properties

    #region public methods

    public void SetWindow(Window window) {
      // The old window's Closing handler must be detached before the reference changes. Otherwise
      // closing the old window later would run HandleClosingWindow, which would detach and null
      // out the new window.
      UnsubscribeFromCurrentWindow();
      CurrentWindow = window;
      SubscribeOnCurrentWindow();
    }

    public void Handle(RoomsAndMoreWindowOpenEvent message) {
      loggingService.LogInfo(nameof(RoomsAndMoreWindowOpenEvent));
      var settings = SetupSettings();
      // ShowDialog blocks until the dialog closes and returns a nullable bool. Only an explicit
      // true leads to navigation and tracking; false or null do nothing more.
      var result = windowManager.ShowDialog(this, settings: settings);

      if (result == true) {
        // The parameters are read after the dialog has closed, so they reflect whatever was
        // changed while it was open.
        var searchParameters = searchService.CurrentSearchParameters;

        var navigationAddress = CreateAddress(searchParameters);
        OnNavigationRequested(navigationAddress);

        TrackOpeningAnalyticEvent(searchParameters, navigationAddress);
      }
    }

    public void Handle(CloseShellEvent message) {
      loggingService.LogInfo(nameof(CloseShellEvent));
      // This does nothing when no window is attached. Closing an attached window runs
      // HandleClosingWindow, which saves state and clears the reference.
      CurrentWindow?.Close();
    }

    public void RefreshPage() {
      RefreshPageRequested?.Invoke(this, EventArgs.Empty);
    }

    public void GoForward() {
      NavigationForwardRequested?.Invoke(this, EventArgs.Empty);
    }

    public void GoBack() {
      NavigationBackwardRequested?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// CallerMemberName lets the CurrentWindow setter call this with no argument and still report
    /// "CurrentWindow".
    /// </summary>
    public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion public methods

    #region private methods

    #region Events

    /// <summary>
    /// Runs on the window's Closing event and never cancels it.
    /// </summary>
    private void HandleClosingWindow(object sender, CancelEventArgs args) {
      loggingService.LogInfo();
      
      // WindowInteropHelper.Handle is zero until the native window has been created, so state is
      // saved only for a window that actually existed on screen.
      if (new WindowInteropHelper(sender as Window).Handle != IntPtr.Zero) {
        // when the windows is successfully closed and closing event is fired
        // the 'this' (rnmWindow) is already null, so no use of CurrentWindow.SaveWindowState()
        hotelRetailStateService.SaveRoomsAndMoreCurrentState();
      }
      // After this the view model holds no window, so a later CloseShellEvent is a no-op.
      UnsubscribeFromCurrentWindow();
      CurrentWindow = null;
    }

    #endregion Events

    #region settings

    private void SubscribeOnCurrentWindow() {
      if (CurrentWindow == null)
        return;

      CurrentWindow.Closing += HandleClosingWindow;
    }

    private void UnsubscribeFromCurrentWindow() {
      if (CurrentWindow == null)
        return;

      CurrentWindow.Closing -= HandleClosingWindow;
    }

    private Dictionary<string, object> SetupSettings() {
      // The keys are Window property names that Caliburn's window manager applies to the dialog it
      // creates.
      var customSettings = new Dictionary<string, object> {
        { "ResizeMode" , ResizeMode.CanResizeWithGrip},
        { "SizeToContent" , SizeToContent.Manual},
        { "WindowState" , WindowState.Normal},
        { "WindowStartupLocation", WindowStartupLocation.CenterScreen },
        { "MinWidth" , 800},
        { "MinHeight" , 400},
        { "Title", "Fenvato Rooms and More™" }
      };

      // Picks the shell window by its content being a ShellView. This is null when there is no
      // current Application or no such window, and then no explicit Width or Height is set.
      var mainWindow = Application.Current?.Windows?.OfType<Window>()
        .FirstOrDefault(x => x.Content is ShellView);

      if (mainWindow != null) {
        // half the size of rooms and more window - to the main window
        customSettings["Width"] = Math.Round(mainWindow.Width / 2);
        customSettings["Height"] = Math.Round(mainWindow.Height / 2);
      }

      return customSettings;
    }

    #endregion settings

    #region analytics

    private void TrackOpeningAnalyticEvent(ISearchParameters searchParameters, string navigationAddress) {
      loggingService.LogInfo();
      var rnmTrack = new RoomsAndMoreOpeningEventTracking {
        SearchParameters = searchParameters,
        RequestedAddress = navigationAddress
      };

      // This is the same test CreateAddress uses for its init branch, so the dates and occupancy
      // are tracked only when they were also put into the address.
      if (!string.IsNullOrEmpty(searchParameters.HotelAddressParameters?.SearchLocationCode)
          && searchParameters.HasOriginal3LettersCityCode) {
        rnmTrack.CheckinDate = searchParameters.CheckinDate;
        rnmTrack.CheckoutDate = searchParameters.CheckoutDate;
        rnmTrack.NumberOfAdults = searchParameters.NumberOfAdults;
        rnmTrack.NumberOfChildren = searchParameters.NumberOfChildren;
      }

      statisticTrackingService.TrackEvent(rnmTrack);
    }

    #endregion analytics

    private void OnNavigationRequested(string address) {
      loggingService.LogInfo($"Address: {address}");
      // UriBuilder turns the string into a Uri before the event is raised.
      var uri = new UriBuilder(address).Uri;
      NavigationRequested?.Invoke(this, new NavigationRequestedEventArgs(uri));
    }

    private string CreateAddress(ISearchParameters searchParameters)
    {
      loggingService.LogInfo();
      // Base address plus path is the entire result when there is no location code or the code is
      // not an original three-letter code.
      var rndUrl = new StringBuilder($"{RoomsAndMoreBaseApiAddress}{RoomsAndMoreUriPath}");

      var citycode = searchParameters.HotelAddressParameters?.SearchLocationCode;

      if (!string.IsNullOrEmpty(citycode)) {
        if (searchParameters.HasOriginal3LettersCityCode) {
          var checkinFirstDayText = searchParameters.CheckinDate.ToString(RoomsAndMoreApiDateFormat);
          var checkoutLastDayText = searchParameters.CheckoutDate.ToString(RoomsAndMoreApiDateFormat);

          int numberOfAdults = searchParameters.NumberOfAdults;
          int numberOfChildren = searchParameters.NumberOfChildren;

          // For 2 adults and 1 child this appends
          // "...&city=<code>&occupancies[0][adults]=2&occupancies[0][children_count]=1".
          rndUrl.Append($"/init?checkin={checkinFirstDayText}&checkout={checkoutLastDayText}&city={citycode}&occupancies[0][adults]={numberOfAdults}&occupancies[0][children_count]={numberOfChildren}");

          if (numberOfChildren > 0) {
            for (var i = 0; i < numberOfChildren; ++i)  {
              // Each child adds one age entry; when ChildrenAges is null, age 1 is used. Two
              // children aged 5 and 8 append
              // "&occupancies[0][children][]=5&occupancies[0][children][]=8".
              var age = searchParameters.ChildrenAges?[i] ?? 1;
              rndUrl.AppendFormat("&occupancies[0][children][]={0}", age);
            }
          }

          // A single room and the fixed warnings flag always end the query.
          rndUrl.Append("&rooms_count=1&warnings[]=incomplete");
        }
      }

      return rndUrl.ToString();
    }

    #endregion private methods
  }
}
