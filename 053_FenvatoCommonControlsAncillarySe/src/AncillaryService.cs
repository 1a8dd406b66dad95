using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Collections;

using Fenvato.MvvmHelper.Validations;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Common.Controls.AncillaryServices.Interstitial;
using Fenvato.Common.Controls.AncillaryServices.ViewModels;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
namespace Fenvato.Common.Controls.AncillaryServices
{
    /// <summary>
    /// Ancillary Service Component contains Flight Details, Categories / Groups, Ancillary (Billables Grid), Special Service Request Summary
    /// based on the following AncillaryServiceMode
    /// 
    /// AncillaryServiceMode.Shop
    /// Shop for ancillary in shopping mode.
    /// AncillaryServiceMode.Modify 
    /// Modify already present ancillary in shopping mode.
    /// AncillaryServiceMode.Review
    /// Review Mode
    /// AncillaryServiceMode.ShoppingOffer
    /// Show a list of possible ancillaries that can be sold under existing rules and computed offers.  
    /// AncillaryServiceMode.Overview
    /// Show ancillaries to the user in read-only manner.  
    /// To display read-only view of ancillary and billable grid.  Its same look and feel as of shopping.  Used typicaly in case of search screen flight details.
    /// AncillaryServiceMode.ShopWithReview
    /// Shop for ancillary in Review Mode
    /// 
    /// </summary>
    public class AncillaryService : NotificationSummaryBase
    {
        #region Fields
        private readonly MessageBoxService _messageBoxService = new MessageBoxService(); 
        private bool _isDirty;
        private bool _isSummaryView;
        private bool _isSummaryDirty;
        private bool _isInitialized;
        private ObservableCollection<DataModel.Embargo> embargoList = new ObservableCollection<DataModel.Embargo>();
        private Views.EmbargoListView embargoPopup;

        /// <summary>
        /// Gets a value indicating whether the ancillaries are shopped before booking
        /// </summary>
        public static bool IsPreBook { get; private set; }

        /// <summary>
        /// Gets Ancillary Service Mode
        /// </summary>
        public AncillaryServiceMode AncillaryServiceMode { get { return ApplicationManager.AncillaryServiceMode; } }
        
        /// <summary>
        /// Gets or sets if Summary View is showing
        /// </summary>
        public bool IsSummaryView
        {
            get
            {
                return _isSummaryView;
            }

            set
            {
                _isSummaryView = value;
                OnPropertyChanged("IsSummaryView");
            }
        }

        private readonly InterstitialOverlay _interstitialOverlay = new InterstitialOverlay();

        private ObservableCollection<AncillaryGroup> _ancillaryGroups;

        /// <summary>
        /// Gets the group collection
        /// </summary>
        public ObservableCollection<AncillaryGroup> AncillaryGroups
        {
            get { return _ancillaryGroups ?? (_ancillaryGroups = new ObservableCollection<AncillaryGroup>()); }
        }

        /// <summary>
        /// Gets or sets Embargo List.
        /// </summary>
        public ObservableCollection<DataModel.Embargo> EmbargoList
        {
            get { return embargoList; }
            set
            {
                embargoList = value;
                OnPropertyChanged("EmbargoList");
            }
        }

        /// <summary>
        /// Gets the flag to check embargo exists.
        /// </summary>
        public bool IsEmbargoAvailable
        {
            get
            {
                return EmbargoList.Any();
            }
        }

        /// <summary>
        /// Gets Embargo list popup.
        /// </summary>
        public object EmbargoPopup
        {
            get { return embargoPopup ?? (embargoPopup = new Views.EmbargoListView { DataContext = this }); }
        }

        private AncillaryGroup _selectedAncillaryGroup;
        /// <summary>
        /// Gets or sets the the group selected, whenever this group is set apply filter to the datagrid
        /// </summary>
        public AncillaryGroup SelectedAncillaryGroup
        {
            get
            {
                return _selectedAncillaryGroup;
            }
            set
            {
                _selectedAncillaryGroup = value;
                OnPropertyChanged("SelectedAncillaryGroup");
                // Changing the group refilters every traveller's services with the current
                // view-only setting.
                foreach (Passenger item in Passengers)
                {
                    item.FilterOptionalServices(value, IncludeViewOnlyServices);
                }
            }
        }

        private bool includeViewOnlyServices = true;

        private ObservableCollection<object> _segmentColumnHeaders;
        /// <summary>
        /// Gets the list of segment column header list.
        /// </summary>
        public ObservableCollection<object> SegmentColumnHeaders
        {
            get
            {
                return _segmentColumnHeaders ?? (_segmentColumnHeaders = new ObservableCollection<object>());
            }
        }

        private ObservableCollection<Passenger> _passengers;
        /// <summary>
        /// Gets the list of passengers.
        /// </summary>
        public ObservableCollection<Passenger> Passengers
        {
            get
            {
                return _passengers ?? (_passengers= new  ObservableCollection<Passenger>());
            }
        }
        
        private Passenger _selectedPassenger;
        /// <summary>
        /// Gets or sets the Passenger selected from the list.
        /// </summary>
        public Passenger SelectedPassenger
        {
            get
            {
                return _selectedPassenger;
            }
            set
            {
                _selectedPassenger = value;
                OnPropertyChanged("SelectedPassenger");
            }
        }

        private ListCollectionView _summaryPassengersView;
        /// <summary>
        /// Gets the list of records to be displayed in Summary View
        /// </summary>
        public ListCollectionView SummaryPassengersView
        {
            get { return _summaryPassengersView; }
        }

        private ListCollectionView _summarySpecialServiceRequestsView;
        /// <summary>
        /// Gets the list of special service requests  Summary View
        /// </summary>
        public ListCollectionView SummarySpecialServiceRequestsView
        {
            get { return _summarySpecialServiceRequestsView; }
        }

        private ListCollectionView noFreeFormTextSpecialServiceRequestsView;
        public ListCollectionView NoFreeFormTextSpecialServiceRequestsView
        {
            get 
            { 
                return noFreeFormTextSpecialServiceRequestsView; 
            }
        }

        private AncillaryTallyViewModel _flightsTallyViewModel;
        /// <summary>
        /// Gets the tally view model for Flights
        /// </summary>
        public AncillaryTallyViewModel FlightsTallyViewModel
        {
            get { return _flightsTallyViewModel; }
        }

        private AncillaryTallyViewModel _flightsAncillariesTallyViewModel;
        /// <summary>
        /// Gets the tally view model for Flights And Ancillaries
        /// </summary>
        public AncillaryTallyViewModel FlightsAncillariesTallyViewModel
        {
            get { return _flightsAncillariesTallyViewModel; }
        }

        private AncillaryTallyViewModel _ancillariesTallyViewModel;
        /// <summary>
        /// Gets the tally view model for Ancillaries
        /// </summary>
        public AncillaryTallyViewModel AncillariesTallyViewModel
        {
            get { return _ancillariesTallyViewModel; }
        }

        private RelayCommand _reviewCommand;
        /// <summary>
        /// Gets the command to show Summary View 
        /// </summary>
        public RelayCommand ReviewCommand
        {
            get
            {
                return _reviewCommand ?? (_reviewCommand = new RelayCommand(ExecuteReviewCommand, CanExecuteReviewCommand));
            }
        }

        private RelayCommand _modifyCommand;
        /// <summary>
        /// Gets the command to show ancillary grid details 
        /// </summary>
        public RelayCommand ModifyCommand
        {
            get
            {
                return _modifyCommand ?? (_modifyCommand = new RelayCommand(ExecuteModifyCommand));
            }
        }

        private RelayCommand _ancillaryNoteEditCommand;
        /// <summary>
        /// Gets the command to show SpecialServiceRequest UI
        /// </summary>
        public RelayCommand AncillaryNoteEditCommand
        {
            get
            {
                return _ancillaryNoteEditCommand ?? (_ancillaryNoteEditCommand = new RelayCommand(ExecuteAncillaryNoteEditCommand, CanExecuteAncillaryNoteEditCommand));
            }
        }

        public InterstitialOverlay InterstitialOverlay
        {
            get { return _interstitialOverlay; }
        }

        /// <summary>
        /// Gets or sets if View Only Services should be included within the Review Mode
        /// </summary>
        public bool IncludeViewOnlyServices
        {
            get { return includeViewOnlyServices; }
            set
            {
                includeViewOnlyServices = value;
                OnPropertyChanged("IncludeViewOnlyServices");
                // Changing the view-only setting refilters every traveller with the currently
                // selected group.
                foreach (Passenger item in Passengers)
                {
                    item.FilterOptionalServices(SelectedAncillaryGroup, value);
                }
            }
        }
        /// <summary>
        /// Gets the the Currency for Ancillaries
        /// </summary>
        public Currency AncillaryCurrency
        {
            get
            {
                return ApplicationManager.Currency;
            }
        }

        /// <summary>
        /// Will validate the ancillaryservice whether user can apply the changed or not
        /// </summary>
        public bool CanExecuteApplyCommand
        {
            get 
            {
                /*
                 * 1.If the Error Message count is zero
                 * 2.Is Dirty is True or if the AncillaryServiceMode is ShopWithReview mode then get the actual IsDirtyValue
                 * 3.If no passenger has a reprice failed record,means if one is reprice failed you cant apply the color
                 * 4.Execute only if AncillaryServiceMode is not overview
                 * */
                bool isReprice = Passengers.Any(
                    p => p.OptionalServices.Any(q => q.IsRepriceFailed == true));
                // Apply is allowed only when there are no error messages, no optional service of
                // any traveller has failed repricing, the mode is not Overview, and, in
                // ShopWithReview mode, something has been changed.
                return (ErrorMessages.Count == 0) && (!(ApplicationManager.AncillaryServiceMode == AncillaryServiceMode.ShopWithReview && _isDirty == false)) && !isReprice &&
                    !(ApplicationManager.AncillaryServiceMode == AncillaryServiceMode.Overview);
            }
        }

        public bool IsMultiWindowLayout
        {
            get { return UIHelper.Instance.IsMultiWindowLayout; }
        }

        internal static bool IsReviewMode { get; set; }
        #endregion

        #region Events
        /// <summary>
        /// To Execute the Review More Events
        /// </summary>
        public event EventHandler<EventArgs> Review;
        /// <summary>
        /// To Execute the Modify More Events
        /// </summary>
        public event EventHandler<EventArgs> Modify;
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the AncillaryService
        /// </summary>
        /// <param name="currency">Currency of the ancillaries</param>
        /// <param name="ancillaryServiceMode">AncillaryServiceMode that indicates if the ancillaryService is to be shown in shop mode or review mode</param>
        /// <param name="ancillaryServiceDisplayMode">AncillaryServiceDisplayMode that indicates how the Ancillary Service is used/displayed 
        /// (e.g.  Overview,  PreTrip Estimator)</param>
        /// <param name="flightTally">Total of the flights</param>
        /// <param name="isPreBook">Indicates if the ancillaries are shopped before booking</param>
        public AncillaryService(Currency currency, AncillaryServiceMode ancillaryServiceMode,
            AncillaryServiceDisplayMode ancillaryServiceDisplayMode = AncillaryServiceDisplayMode.None,
            double flightTally = 0, bool isPreBook = false)
        {
            // These values are stored in static or shared state, so a new instance replaces the
            // currency, mode and pre-booking flag used by every other instance.
            IsPreBook = isPreBook;
            ApplicationManager.Currency = currency;
            ApplicationManager.AncillaryServiceMode = ancillaryServiceMode;
            ApplicationManager.AncillaryServiceDisplayMode = ancillaryServiceDisplayMode;
            CreateTallyViewModels(flightTally);

        }
        #endregion
        #region Public Methods
        public void StartInterstitial(string title, string message, Enumerations.InterstitialType interstitialType = Enumerations.InterstitialType.Blocking)
        {
            InterstitialOverlay.Title = title;
            InterstitialOverlay.Message = message;
            InterstitialOverlay.InterstitialType = interstitialType;
            InterstitialOverlay.StartProgress(true);
        }

        public void UpdateInterstitial(string title, string message)
        {
            InterstitialOverlay.Title = title;
            InterstitialOverlay.Message = message;
        }

        public void EndInterstitial()
        {
            InterstitialOverlay.EndProgress();
        }
        #endregion

        #region Internal Methods
        internal bool CanClose(Window owner)
        {
            if (_isDirty == false)
            {
                return true;
            }

            // Answering No keeps the window open; answering Yes closes it and discards the
            // changes.
            return _messageBoxService.Show(Properties.Resources.PromptConfirmLoseChanges,
                Properties.Resources.TitleApplication, MessageBoxButton.YesNo, MessageBoxImage.Question,
                MessageBoxResult.No, owner) == MessageBoxResult.No ? false : true;
        }

        /// <summary>
        /// To Initialize the AncillaryService,If the mode is Shop and there is only one passenger (or) if the mode is Review(Caller will send the mode)
        /// Show the Summary View by default
        /// </summary>
        /// <param name="mainWindow"></param>
        internal void Initialize(Window mainWindow, bool forceInitialize = false)
        {
            if (forceInitialize)
            {
                _isInitialized = false;
            }
            // The summary flag and review mode are reset on every call, even when the passengers
            // are already set up, so the mode check below decides alone whether the summary is
            // shown again.
            _isSummaryView = false;
            IsReviewMode = false;
            ApplicationManager.MainWindow = mainWindow;
            // Passenger setup, handler wiring and group sorting run only once unless
            // forceInitialize is set. Running them twice would attach OnRecalculateColumnTotal a
            // second time and insert a second "All" group.
            if (_isInitialized == false)
            {
                foreach (var passenger in Passengers.Where(passenger => passenger != null))
                {
                    passenger.Initialize(SegmentColumnHeaders);
                    //Wire up the Passenger Event so that when Column Prices are chnaged by the user the update will be effected on Ancillary Column Price UI
                    passenger.RecalculateColumnTotal += OnRecalculateColumnTotal;
                }
                // Sorting comes before the tally and summary are built, and the first group is
                // picked only after sorting, so the selection starts on the "All" group.
                SortOptionalServiceGroups();
                ComputeTally();
                LoadSummaryView();
                SelectedAncillaryGroup = _ancillaryGroups != null && _ancillaryGroups.Count > 0 ? _ancillaryGroups[0] : null;
                SelectedPassenger = _passengers != null && _passengers.Count > 0 ? _passengers[0] : null;
            }
            //The Summary View is shown by default in Review, Overview and ShopWithReview modes
            if (!(ApplicationManager.AncillaryServiceMode != AncillaryServiceMode.Review &&
                ApplicationManager.AncillaryServiceMode != AncillaryServiceMode.Overview) || ApplicationManager.AncillaryServiceMode == AncillaryServiceMode.ShopWithReview)
            {
                ReviewCommand.Execute(null);
            }
            _isInitialized = true;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Show the Summary View
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteReviewCommand(object obj)
        {
            Tracing.LogInformation(Properties.Resources.ancillaryReviewStartedMessage);
            DateTime start = DateTime.Now;
            ClearNotifications();
            IsReviewMode = true;
            OnReview();

            // The summary lists are rebuilt only after a change to counts or special service
            // requests, not on every switch to the summary.
            if (_isSummaryDirty)
            {
                LoadSummaryView();
                _isSummaryDirty = false;
            }
            IsSummaryView = true;
            // Validate first clears the EMD payment flag and, on the summary, sets it again if any
            // selected service has a special service request.
            Validate(IsSummaryView);
            // The title is set after IsSummaryView becomes true, so in the summary it always shows
            // the ancillary total; on the grid it shows the approximate total unless shopping
            // before booking.
            _ancillariesTallyViewModel.Title = (IsPreBook || IsSummaryView) ? Properties.Resources.HeaderAncillaryTotal : Properties.Resources.HeaderApproximateTotal;

            // Apply depends on _isDirty, the errors and repricing, which are not bound properties,
            // so the view is told to query it again here.
            OnPropertyChanged("CanExecuteApplyCommand");

            object storedStartTime = CoreHelper.Instance.GetObjectFromGeneralStorage(Properties.Resources.ancillaryReviewDataProcessingStartTimeKey);
            if (storedStartTime != null)
            {
                DateTime dataProcessingStartTime = (DateTime)storedStartTime;
                Tracing.LogInformation(string.Format("{0} {1} sec", Properties.Resources.ancillaryReviewDataEndMessage, (DateTime.Now - (dataProcessingStartTime)).TotalSeconds));
            }
            Tracing.LogInformation(string.Format("{0} {1} sec", Properties.Resources.ancillaryReviewEndMessage, (DateTime.Now - start).TotalSeconds));
        }

        /// <summary>
        /// Will check if any ancillary is invalid in the Data Grid
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteReviewCommand(object parameter)
        {
            bool bRetVal = true;

            foreach (var passenger in Passengers.Where(passenger => passenger != null))
            {
                // Review is blocked as long as any segment column of any traveller is in error.
                var anyInValidAncillaryList =
                passenger.OptionalServices.Where(optionalService => optionalService != null).Any(
                            optionalService =>  optionalService.DataGridColumns.OfType<SegmentColumn>().Any(
                                    segmentColumn => segmentColumn.IsInError));
                if (anyInValidAncillaryList)
                {
                    bRetVal = false;
                    break;
                }
            }

            return bRetVal;
        }

        /// <summary>
        ///  To show the Ancillal grid details 
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteModifyCommand(object obj)
        {
            ClearNotifications();
            IsReviewMode = false;
            OnModify();
            IsSummaryView = false;
            _ancillariesTallyViewModel.Title = (IsPreBook || IsSummaryView) ? Properties.Resources.HeaderAncillaryTotal : Properties.Resources.HeaderApproximateTotal;
            // Leaving the summary always puts the mode back to Shop, so a later Initialize will
            // not reopen the summary on its own.
            ApplicationManager.AncillaryServiceMode = AncillaryServiceMode.Shop;
            Validate(IsSummaryView);
            // Validate cleared the EMD flag because this is not the summary view, so it is worked
            // out again here from the selected services that have a special service request; it is
            // never required when shopping before booking.
            _ancillariesTallyViewModel.IsEMDPaymentRequired = !IsPreBook && Passengers.Any(p => p.OptionalServices.Any(q => q.HasCount && q.IsSsrEnabled));
            Refresh();
        }

        /// <summary>
        /// Refresh the SegmentColumn value.
        /// </summary>
        private void Refresh()
        {
            foreach (Passenger passenger in Passengers)
            {
                foreach (OptionalService optionalService in passenger.OptionalServices)
                {
                    foreach (object columnGridModel in optionalService.DataGridColumns)
                    {
                        SegmentColumn segmentColumn = columnGridModel as SegmentColumn;
                        if (segmentColumn == null)
                        {
                            continue;
                        }
                        segmentColumn.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Show the Special Service Requests view
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteAncillaryNoteEditCommand(object obj)
        {
            var ssrWindow = new SpecialServiceRequestsWindow();
            var ssrViewModel = new ViewModels.SpecialServiceRequestsViewModel(ssrWindow, SelectedPassenger);
            ssrWindow.Owner = ApplicationManager.MainWindow;
            ssrWindow.DataContext = ssrViewModel;
            bool? result = ssrWindow.ShowDialog();
            // A dialog closed by cancel or without a result leaves the traveller's requests and
            // every dirty flag unchanged.
            if ((result.HasValue == false) || (result.Value == false))
            {
            }
            else
            {
                SelectedPassenger.SetSpecialServiceRequests(ssrViewModel.SelectedSpecialServiceRequests);
                // Setting both flags makes the summary rebuild on the next review and makes
                // closing ask whether to lose the changes.
                SelectedPassenger.IsAncillaryNoteDirty = true;
                _isSummaryDirty = true;
                _isDirty = true;
            }
        }
        /// <summary>
        /// if any of the column is selected then Enable the Ancillary Request view
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteAncillaryNoteEditCommand(object parameter)
        {
            // Notes can only be edited for a selected traveller who has at least one chosen
            // service with a special service request.
            return SelectedPassenger != null && SelectedPassenger.OptionalServices.Any
                        (optionalService => optionalService != null && optionalService.IsSsrEnabled
                                                                    && optionalService.HasCount);
        }

        private void SortOptionalServiceGroups()
        {
            IList<AncillaryGroup> ancillaryGroupToMove = new List<AncillaryGroup>();
            // The Baggage sub groups needs to be listed first  
            int i = 0;
            // The index moves on only when nothing was removed, because RemoveAt shifts the next
            // item into the same index.
            while (i < _ancillaryGroups.Count)
            {
                AncillaryGroup ancillaryGroup = _ancillaryGroups[i];
                if (ancillaryGroup != null && ancillaryGroup.GroupCode == "BG")
                {
                    ancillaryGroupToMove.Add(ancillaryGroup);
                    _ancillaryGroups.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            // Sort the Ancillary Group to move by group and subgroup code
            ancillaryGroupToMove = (from ancillaryGroup in ancillaryGroupToMove
                                    orderby ancillaryGroup.GroupCode
                                    orderby ancillaryGroup.SubGroupCode
                                    select ancillaryGroup).ToList();

            // Now add the baggage subgroup list on top of the Ancillary Groups
            if (ancillaryGroupToMove.Count > 0)
            {
                // Inserting at 0 from the last item back keeps the sorted order, so the baggage
                // groups come first in the same order as in the sorted list.
                for (int j = ancillaryGroupToMove.Count - 1; j >= 0; j--)
                {
                    _ancillaryGroups.Insert(0, ancillaryGroupToMove[j]);
                }
            }

            // The "All" group with an empty code is always put at the very top, above the baggage
            // groups.
            _ancillaryGroups.Insert(0, new AncillaryGroup(string.Empty, "All"));
        }

        /// <summary>
        /// Compute the Ancillary Tally
        /// </summary>
        private void ComputeTally()
        {
            // The tally view models are created in the constructor; this guard only returns early
            // if any of them is missing.
            if (_flightsTallyViewModel == null || _flightsAncillariesTallyViewModel == null || _ancillariesTallyViewModel == null)
            {
                return;
            }
            // Services marked view-only are left out of the total, so they never add to the
            // ancillary or the combined amount.
            double ancillaryTally = Passengers.Sum(passenger =>passenger.OptionalServices.Where(p=>p.IsViewableOnly == false).Sum(optionalService => optionalService.Total));
            _ancillariesTallyViewModel.Tally = ancillaryTally;

            _ancillariesTallyViewModel.IsEMDPaymentRequired = !IsPreBook && Passengers.Any(p => p.OptionalServices.Any(q => q.HasCount && q.IsSsrEnabled));
            // The combined total is the ancillary total plus the flight total passed to the
            // constructor; for example 120 in ancillaries and 480 in flights give 600.
            _flightsAncillariesTallyViewModel.Tally = ancillaryTally + _flightsTallyViewModel.Tally;
        }

        /// <summary>
        /// Create Tally View Models
        /// </summary>
        private void CreateTallyViewModels(double flightTally)
        {
            _flightsTallyViewModel = new AncillaryTallyViewModel(Properties.Resources.HeaderFlights, true, false, false, flightTally);
            _flightsAncillariesTallyViewModel = new AncillaryTallyViewModel(Properties.Resources.HeaderFlightsAndAncillaries, false, false, true);
            _ancillariesTallyViewModel = new AncillaryTallyViewModel(
                (IsPreBook || IsSummaryView) ? Properties.Resources.HeaderAncillaryTotal : Properties.Resources.HeaderApproximateTotal, false, true, false);
        }

        /// <summary>
        /// Load the SummaryView
        /// </summary>
        private void LoadSummaryView()
        {
            Collection<SummaryPassengerViewModel> summaryPassengers = new Collection<SummaryPassengerViewModel>();
            Collection<SpecialServiceRequestViewModel> summarySsrViewModels = new Collection<SpecialServiceRequestViewModel>();
            Collection<SpecialServiceRequestViewModel> summaryNoFreeFormSsrViewModels = new Collection<SpecialServiceRequestViewModel>();
            int passengerIndex = 1;
            // Traveller numbers start at 1 and follow the order of the passengers list.
            foreach (Passenger passenger in _passengers)
            {
                double passengerAncillaryTotal = 0;
                foreach (var optionalService in passenger.OptionalServices)
                {
                    // Only services with a count are listed and added to the traveller total.
                    if (optionalService.HasCount == false)
                    {// Dont show the Optional Services where the user has not said "yes" or "1" to it
                        continue;
                    } 
                    summaryPassengers.Add(new SummaryPassengerViewModel(optionalService, passengerIndex, passenger.PassengerName));
                    passengerAncillaryTotal += optionalService.Total;
                    //Now find if the ancillary has special service request defined for each of the passenger
                    ParseServiceRequests(passenger, optionalService, summarySsrViewModels, summaryNoFreeFormSsrViewModels);
                }
                // Each traveller's rows end with a total row that adds up only the listed
                // services.
                summaryPassengers.Add(new SummaryPassengerViewModel(passengerIndex, passenger.PassengerName, passengerAncillaryTotal));
                passengerIndex++;
            }
            //Show the new Summary view
            ShowSummaryView(summaryPassengers, summarySsrViewModels, summaryNoFreeFormSsrViewModels);
        }
        // Collects the special service requests of the optional service, with and without free form text
        private void ParseServiceRequests(Passenger passenger, OptionalService optionalService, Collection<SpecialServiceRequestViewModel> summarySpecialServiceRequests, Collection<SpecialServiceRequestViewModel> noFreeFormSpecialServiceRequests)
        {
            foreach (var segmentColumnModel in optionalService.DataGridColumns)
            {
                var segmentColumn = segmentColumnModel as SegmentColumn;
                if (segmentColumn == null)
                {
                    continue;
                }
                SpecialServiceRequestViewModel ssrRequestVM = null;
                // A column without a request but with a service SSR code is listed among requests
                // with no free form text, using the ancillary name and an empty note; a column
                // with neither is skipped.
                if (segmentColumn.SpecialServiceRequest == null)
                { // There are situtations where the OptionalService is tied to a ssr Code like BAG (Bag fees) but does not have free form text like +FREE, +COIN etc 
                    if (!string.IsNullOrEmpty(optionalService.SsrCode))
                    {
                        ssrRequestVM = new SpecialServiceRequestViewModel(segmentColumn.AssociatedAncillary.Name, optionalService.SsrCode, optionalService.AirlineCode, string.Empty, passenger.PassengerName);
                        // Equal request entries are added only once, so the same request across
                        // several segments appears a single time.
                        if (!noFreeFormSpecialServiceRequests.Any<SpecialServiceRequestViewModel>(serviceRequest => (serviceRequest.Equals(ssrRequestVM))))
                        {
                            noFreeFormSpecialServiceRequests.Add(ssrRequestVM);
                        }
                    }
                    continue;
                }
                ssrRequestVM = new SpecialServiceRequestViewModel(segmentColumn.Title, optionalService.SsrCode, optionalService.AirlineCode, segmentColumn.SpecialServiceRequest.Notes, passenger.PassengerName);
                if (!summarySpecialServiceRequests.Any<SpecialServiceRequestViewModel>(serviceRequest => (serviceRequest.Equals(ssrRequestVM))))
                {
                    summarySpecialServiceRequests.Add(ssrRequestVM);
                }
            }
        }

        private void ShowSummaryView(Collection<SummaryPassengerViewModel> summaryPassengers,
            Collection<SpecialServiceRequestViewModel> summarySpecialServiceRequests, Collection<SpecialServiceRequestViewModel> noFreeFormSpecialServiceRequests)
        {
            // A new view is made on each load and bound again through the change notice, grouped
            // by traveller name.
            _summaryPassengersView = new ListCollectionView(summaryPassengers);
            if (_summaryPassengersView != null && _summaryPassengersView.GroupDescriptions != null)
            {
                _summaryPassengersView.GroupDescriptions.Add(new PropertyGroupDescription("PassengerName"));
                OnPropertyChanged("SummaryPassengersView");
            }
            //Special Service Requests which have only a count and no free form text
            noFreeFormTextSpecialServiceRequestsView = new ListCollectionView(noFreeFormSpecialServiceRequests);

            if (noFreeFormTextSpecialServiceRequestsView != null && noFreeFormTextSpecialServiceRequestsView.GroupDescriptions != null)
            {
                noFreeFormTextSpecialServiceRequestsView.GroupDescriptions.Add(new PropertyGroupDescription("PassengerName"));
                OnPropertyChanged("NoFreeFormTextSpecialServiceRequestsView");
            }

            _summarySpecialServiceRequestsView = new ListCollectionView(summarySpecialServiceRequests);
            if (_summarySpecialServiceRequestsView != null && _summarySpecialServiceRequestsView.GroupDescriptions != null)
            {
                _summarySpecialServiceRequestsView.GroupDescriptions.Add(new PropertyGroupDescription("PassengerName"));
                OnPropertyChanged("SummarySpecialServiceRequestsView");
            }
        }

        private void Validate(bool isSummaryView)
        {
            bool isedited = false;
            // The EMD flag is cleared before the early return, so outside the summary it is left
            // false for the caller to set.
            AncillariesTallyViewModel.IsEMDPaymentRequired = false;
            if (isSummaryView != true)
            {
                return;
            }

            foreach (var passenger in _passengers)
            {
                foreach (var optionalService in passenger.OptionalServices)
                {
                    if (optionalService.HasCount == false)
                    {
                        continue;
                    }
                    // A rejected service only counts when it is selected, and any such service
                    // adds one warning for the whole booking.
                    if (optionalService.IsRejected == true)
                    {
                        isedited = true;
                    }
                    if (optionalService.IsSsrEnabled == true)
                    {
                        AncillariesTallyViewModel.IsEMDPaymentRequired = true;
                    }
                }
            }
            if (isedited)
                AddWarningMessage(Properties.Resources.MessageOneOrMoreAncillariesHaveOutstandingStatusForReview, string.Empty, false);
        }

        private bool IsSelectedAncillaryRequiredByAllTravelers(RecalculateColumnTotalEventArgs recalculateColumnTotalEventArgs)
        {
            // Copying one selection to every traveller happens only when shopping before booking
            // and with more than one traveller; a single traveller or a null event argument
            // returns false.
            if (IsPreBook == false || !(Passengers.Count > 1) || (recalculateColumnTotalEventArgs == null))
            {
                return false;
            }
            Fenvato.Common.Controls.AncillaryServices.Ancillary selectedAncillary = recalculateColumnTotalEventArgs.SelectedAncillary;

            if (selectedAncillary != null && selectedAncillary.IsRequiredForAllTravelers)
            {
                return true;
            }

            return false;
        }

        private void ApplyAncillaryToAllTravelers(RecalculateColumnTotalEventArgs recalculateColumnTotalEventArgs, Fenvato.Common.Controls.AncillaryServices.Ancillary selectedAncillary)
        {
            //To Handle the recalculate column for all Travelers based on same selection made by user
            string segmentColumnItemCount = recalculateColumnTotalEventArgs.SelectedAncillaryQuantity;
            int columnIndex = recalculateColumnTotalEventArgs.Indexer;
            double totalAmount = recalculateColumnTotalEventArgs.Total;
            foreach (var passenger in Passengers)
            {
                SetSelectedAncillaryItemCountForPassenger(passenger, selectedAncillary, columnIndex, segmentColumnItemCount, totalAmount);
            }
            ShowAncillaryModifyWarning(segmentColumnItemCount, selectedAncillary.Name, columnIndex);
        }

        private void ShowAncillaryModifyWarning(string segmentColumnItemCount, string ancillaryName, int columnIndex)
        {
            if (string.IsNullOrEmpty(segmentColumnItemCount) == false)
            {
                int result;
                // A count that parses to 0 is reported as removed for all travellers, and any
                // other non-empty count as applied. The key is the ancillary name joined to the
                // column index, for example "Bag" and 2 give "Bag2", so each column keeps its own
                // warning.
                if ((int.TryParse(segmentColumnItemCount, out result)) && (result == 0))
                {
                    AddWarningMessage(string.Format(Properties.Resources.AncillarySameQuantityToAllTravelers_Removed, ancillaryName), true, ErrorCode.APPLICABLE_ANCILLARY_SELECTED_FOR_ALL_TRAVELER, ancillaryName + columnIndex);
                }
                else
                {
                    AddWarningMessage(string.Format(Properties.Resources.AncillarySameQuantityToAllTravelers_Applied, ancillaryName), true, ErrorCode.APPLICABLE_ANCILLARY_SELECTED_FOR_ALL_TRAVELER, ancillaryName + columnIndex);
                }
            }
        }

        private void SetSelectedAncillaryItemCountForPassenger(Passenger passenger, Fenvato.Common.Controls.AncillaryServices.Ancillary selectedAncillary, int columnIndex, string segmentColumnItemCount, double totalAmount)
        {
            //Pass the base column and if the match is found then make the actual change
            if ((passenger == null) || (selectedAncillary == null) || (columnIndex < 0) || (string.IsNullOrEmpty(segmentColumnItemCount)))
            {
                return;
            }
            // Get the passenger's  optional service whose Ancillary is matching the selected Ancillary
            var passengerSelectedOptionalService = passenger.OptionalServices.FirstOrDefault(
                op =>
                op.Ancillary != null && op.Ancillary.Code == selectedAncillary.Code &&
                op.Ancillary.GroupCode == selectedAncillary.GroupCode &&
                op.Ancillary.Description1 == selectedAncillary.Description1 &&
                op.Ancillary.Description2 == selectedAncillary.Description2 &&
                op.Ancillary.SupplierCode == selectedAncillary.SupplierCode &&
                op.Cost == totalAmount);

            if (passengerSelectedOptionalService != null)
            {
                // columnIndex comes from the column the user edited on one traveller and is used
                // unchanged on this traveller's grid, so it assumes every traveller's optional
                // service lists its columns in the same order.
                var selectedSegmentColumnInSelectedAncillaryDataGrid = passengerSelectedOptionalService.DataGridColumns[columnIndex] as SegmentColumn;
                if (selectedSegmentColumnInSelectedAncillaryDataGrid != null)
                {
                    // The handler is detached while the count is set so that the change made for
                    // another traveller does not raise RecalculateColumnTotal back into
                    // OnRecalculateColumnTotal and apply the same selection to all travellers
                    // again; it is reattached straight after so later user edits are still
                    // tallied.
                    passenger.RecalculateColumnTotal -= OnRecalculateColumnTotal;
                    //Set the column count to a new value.
                    selectedSegmentColumnInSelectedAncillaryDataGrid.ItemCount = segmentColumnItemCount;
                    passenger.RecalculateColumnTotal += OnRecalculateColumnTotal;
                }
            }
        }

        /// <summary>
        /// To Execute the Review More Events
        /// </summary>
        private void OnReview()
        {
            if (Review == null)
            {
                return;
            }

            Review(this, new EventArgs());
        }

        /// <summary>
        /// To Execute the Modify More Events
        /// </summary>
        private void OnModify()
        {
            if (Modify == null)
            {
                return;
            }

            Modify(this, new EventArgs());
        }

        #region Event handlers
        /// <summary>
        /// To Recalculae the tally from Passenger object  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRecalculateColumnTotal(object sender, RecalculateColumnTotalEventArgs e)
        {
            if (this.IsSelectedAncillaryRequiredByAllTravelers(e))
            {
                ApplyAncillaryToAllTravelers(e, e.SelectedAncillary);
            }

            ComputeTally();
            // Any recalculated column marks both the booking and the summary as changed.
            _isDirty = true;
            _isSummaryDirty = true;
        }
        #endregion
        #endregion
    }
}
