/*
 * Drives a combined hotel and car search form in which one sub-view-model is active and the other
 * is a hidden, empty instance. LoadControl must run first. It chooses the mode from the runtime
 * type of the supplied view model and fills that view model from the parameters, the current
 * terminal's connection and the remarks of the current booking file. The search command commits
 * the form's binding group and, if validation passes, hands this instance to the caller-supplied
 * SearchFunc. It then closes the view on success or publishes a message through
 * ValidationErrorBridge on failure. The parameter objects built at load time are kept in fields so
 * the reset command can restore the hotel entries from them later.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.Models;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.CommonLibrary.Controls;
using Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Fenvato.Smartpoint.Controls.Search.Helpers;
using Fenvato.Smartpoint.Controls.Search.Models;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Controls.Search.ViewModels
{
    /// <summary>
    /// ViewModel dealing with any action relating to the search for hotel and car information
    /// </summary>
    public class FacilitiesSearchViewModel : ViewModelBase, IFacilitiesSearchViewModel
    {
        #region Fields

        /// <summary>
        /// Starts collapsed and is switched to visible only when an adapter reports that it filled
        /// the active view model from earlier values.
        /// </summary>
        private Visibility resetButtonVisibility = Visibility.Collapsed;
        private RelayCommand searchCommand;
        private RelayCommand resetCommand;
        /// <summary>
        /// Supplied by LoadControl from the caller's parameters; receives this view model and
        /// returns true when the search succeeded, which makes the view close.
        /// </summary>
        private Func<FacilitiesSearchViewModel, bool> searchFunc;
        /// <summary>
        /// A true flag with an empty message means no error; SetValidationErrorBridge replaces it
        /// with a false flag and the message.
        /// </summary>
        private ReturnValidationResultParameters validationErrorBridge = new ReturnValidationResultParameters(true, string.Empty);
        private CarSearchViewModel carSearchViewModel;
        /// <summary>
        /// Built in LoadCarControl and kept for the life of the instance.
        /// </summary>
        private CarSearchParameters carSearchParameters;
        private HotelSearchViewModel hotelSearchViewModel;
        /// <summary>
        /// Built in LoadHotelControl and reused by ReloadControls, so a reset brings back the
        /// location, dates and adult count from load time.
        /// </summary>
        private HotelSearchParameters hotelSearchParameters;
        private bool radBusyIndicatorIsBusy;
        /// <summary>
        /// 0 while the car search is active, 1 while the hotel search is active; ReloadControls
        /// reads it to decide whether hotel entries are reset.
        /// </summary>
        private int selectedSearch;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the FacilitiesSearchViewModel class
        /// </summary>
        public FacilitiesSearchViewModel()
        {
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets the CarSearchViewModel
        /// </summary>
        public CarSearchViewModel CarSearchViewModel
        {
            get
            {
                return this.carSearchViewModel;
            }
            set
            {
                this.carSearchViewModel = value;
                this.OnPropertyChanged("CarSearchViewModel");
            }
        }

        /// <summary>
        /// Gets or sets the HotelSearchViewModel
        /// </summary>
        public HotelSearchViewModel HotelSearchViewModel
        {
            get
            {
                return this.hotelSearchViewModel;
            }

            set
            {
                this.hotelSearchViewModel = value;
                this.OnPropertyChanged("HotelSearchViewModel");
            }
        }

        /// <summary>
        /// Gets or sets the ResetButtonVisibility 
        /// </summary>
        public Visibility ResetButtonVisibility
        {
            get
            {
                return this.resetButtonVisibility;
            }
            set
            {
                this.resetButtonVisibility = value;
                this.OnPropertyChanged("ResetButtonVisibility");
            }
        }

        /// <summary>
        /// Gets the ResetCommand
        /// </summary>
        public ICommand ResetCommand
        {
            get
            {
                if (this.resetCommand == null)
                {
                    // Created once on first access; the command parameter is passed through to
                    // ReloadControls, which does not read it.
                    this.resetCommand = new RelayCommand(reloadHotelControl => this.ReloadControls(reloadHotelControl));
                }

                return this.resetCommand;
            }
        }

        /// <summary>
        /// Gets or sets SearchFunc 
        /// </summary>
        public Func<FacilitiesSearchViewModel, bool> SearchFunc
        {
            get
            {
                return this.searchFunc;
            }
            set
            {
                this.searchFunc = value;
                this.OnPropertyChanged("SearchFunc");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether RadBusyIndicatorIsBusy
        /// </summary>
        public bool RadBusyIndicatorIsBusy
        {
            get
            {
                return this.radBusyIndicatorIsBusy;
            }
            set
            {
                this.radBusyIndicatorIsBusy = value;
                this.OnPropertyChanged("RadBusyIndicatorIsBusy");
            }
        }

        /// <summary>
        /// Gets or sets the ValidationErrorBridge with the description of the error, the bindings are performed by the Validate method
        /// </summary>
        public ReturnValidationResultParameters ValidationErrorBridge
        {
            get
            {
                return this.validationErrorBridge;
            }
            set
            {
                this.validationErrorBridge = value;
                this.OnPropertyChanged("ValidationErrorBridge");
            }
        }

        /// <summary>
        /// Gets the display name for the tab
        /// </summary>
        /// <returns>Returns the display name</returns>
        public override string DisplayName
        {
            get
            {
                // Returns the same constant for every instance, whatever mode is active.
                return "ACCOMMODATION_AND_CAR";
            }
        }

        /// <summary>
        /// Gets or sets SelectedSearch 
        /// </summary>
        public int SelectedSearch
        {
            get
            {
                return this.selectedSearch;
            }
            set
            {
                this.selectedSearch = value;
                this.OnPropertyChanged("SelectedSearch");
            }
        }

        /// <summary>
        /// Gets the SearchCommand which will perform the search
        /// </summary>
        /// <returns>Returns the SearchCommand</returns>
        public ICommand SearchCommand
        {
            get
            {
                if (this.searchCommand == null)
                {
                    // Created once on first access; the command parameter is expected to be the
                    // form's Grid, and any other value makes Search do nothing.
                    this.searchCommand = new RelayCommand(a => this.Search(a));
                }

                return this.searchCommand;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Loads the text box widget contents from the specified search parameters object
        /// </summary>
        /// <param name="parameters">Search parameters object to hold widget contents</param>
        public void LoadControl(FacilitiesSearchParameters parameters)
        {
            if (parameters != null)
            {
                // The runtime type of parameters.ViewModel picks the mode; an object of neither
                // type loads nothing and leaves both sub-view-models as they were.
                if (parameters.ViewModel is CarSearchViewModel)
                {
                    this.LoadCarControl(parameters);
                    this.HotelSearchViewModel = new HotelSearchViewModel();
                    this.HotelSearchViewModel.VisibilityHotel = Visibility.Collapsed;
                    // Assigns the field directly, so no SelectedSearch change notification is
                    // raised at this point.
                    this.selectedSearch = 0;
                }
                else if (parameters.ViewModel is HotelSearchViewModel)
                {
                    this.LoadHotelControl(parameters);
                    this.CarSearchViewModel = new CarSearchViewModel();
                    this.CarSearchViewModel.VisibilityCar = Visibility.Collapsed;
                    this.selectedSearch = 1;
                }

                // Copied even when neither view model type matched, so Search can still call it.
                this.SearchFunc = parameters.SearchFunc;
            }
        }

        private void LoadHotelControl(FacilitiesSearchParameters parameters)
        {
            this.HotelSearchViewModel = (HotelSearchViewModel)parameters.ViewModel;
            var te = UIHelper.Instance.CurrentTEControl;
            this.hotelSearchParameters = new HotelSearchParameters() { VisibilityHotel = Visibility.Visible };
            // An explicit IATA location wins; otherwise the last origin stored for the current
            // terminal control is used, and null if that control has no entry.
            this.hotelSearchParameters.IataLocationCode = !string.IsNullOrEmpty(parameters.IataLocation) ? parameters.IataLocation : (SearchHelper.LastHotelAndCarOrigin.ContainsKey(te) ? SearchHelper.LastHotelAndCarOrigin[te] : null);
            this.hotelSearchParameters.EndDate = parameters.EndDate;
            this.hotelSearchParameters.StartDate = parameters.StartDate;
            this.hotelSearchParameters.CommunicationFact = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
            this.hotelSearchParameters.AdultNumber = !string.IsNullOrEmpty(parameters.NumberAdultPassengers) ? parameters.NumberAdultPassengers : null;
            this.HotelSearchViewModel.LoadSegmentValues(this.hotelSearchParameters);
            // Earlier values are adapted in only when the caller gave neither date; if either date
            // is present the loaded segment values stay as they are.
            if (!parameters.StartDate.HasValue && !parameters.EndDate.HasValue)
            {
                bool populatedFromLast = HotelSearchViewModelAdapter.Adapt(this.HotelSearchViewModel);
                if (populatedFromLast)
                {
                    this.ResetButtonVisibility = Visibility.Visible;
                }
            }
        }

        private void LoadCarControl(FacilitiesSearchParameters parameters)
        {
            this.CarSearchViewModel = (CarSearchViewModel)parameters.ViewModel;
            var te = UIHelper.Instance.CurrentTEControl;
            // A date whose time is exactly midnight is read as having no time and moved to 09:00
            // on the same day. For example, a start at 00:00:00 becomes 09:00, while one at 14:30
            // is kept unchanged. A missing date stays null.
            DateTime? startDate = parameters.StartDate.HasValue ? (parameters.StartDate.Value.TimeOfDay.TotalSeconds == 0 ? (DateTime?)parameters.StartDate.Value.AddHours(9) : parameters.StartDate) : null;
            DateTime? endDate = parameters.EndDate.HasValue ? (parameters.EndDate.Value.TimeOfDay.TotalSeconds == 0 ? (DateTime?)parameters.EndDate.Value.AddHours(9) : parameters.EndDate) : null;
            // Discount and frequent renter lists come from the current booking file's remarks and
            // may be null, as described at their loaders.
            this.carSearchParameters = new CarSearchParameters() { VisibilityCar = Visibility.Visible, DiscountNumberList = this.LoadCdNumbers(), FrequentRenterNumberList = this.LoadFrequentRenterNumbers(), CommunicationFact = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory, VisibilityCheck = Visibility.Collapsed, EndDate = endDate, StartDate = startDate };
            this.CarSearchViewModel.LoadValues(this.carSearchParameters);
            this.PopulateCarViewModelFromLastCryptic(startDate, endDate);
        }

        private void PopulateCarViewModelFromLastCryptic(DateTime? startDate, DateTime? endDate)
        {
            // Rate selection is left enabled only when the list holds exactly one entry; for
            // example, three rates disable it, and an empty or null list leaves the flag
            // untouched.
            if (this.carSearchViewModel.RateSearchList != null && this.carSearchViewModel.RateSearchList.Any())
                this.carSearchViewModel.IsRateEnabled = this.carSearchViewModel.RateSearchList.Count <= 1;
            var adapter = new CarSearchViewModelAdapter();
            var ret = adapter.Adapt(this.CarSearchViewModel);
            if (ret)
            {
                // These assignments run after the adapter, so the dates passed in take precedence
                // over any dates the adapter wrote.
                if (startDate.HasValue)
                {
                    this.CarSearchViewModel.Date_TextBox = startDate.Value;
                }
                if (endDate.HasValue)
                {
                    this.CarSearchViewModel.Date_DropOff_TextBox = endDate.Value;
                }
                ResetButtonVisibility = Visibility.Visible;
            }
        }

        private static bool IsApolloConnection()
        {
            var te = UIHelper.Instance.CurrentTEControl;
            GdConnection connectionName = te.Connection.ConnectionType as GdConnection;
            // Any connection that is not a GdConnection counts as non-Apollo and uses the Elsavan
            // pattern.
            return connectionName != null && connectionName.ConnectionName.Gds == Gds.Apollo;
        }

        private ObservableCollection<DiscountNumber> LoadCdNumbers()
        {
            var te = UIHelper.Instance.CurrentTEControl;
            var communicationFact = te.Connection.CommunicationFactory;
            var bookingFile = communicationFact.RetrieveCurrentBookingFile();
            var discountNumberList = new ObservableCollection<DiscountNumber>();
            // Without a booking file or remarks the method returns an empty collection rather than
            // null.
            if (bookingFile != null && bookingFile.Remarks != null)
            {
                var categories = new List<string>() { "G", "GENERAL", "SSR", "OsiYy", "OSI" };
                string cdPattern = IsApolloConnection() ? Settings.Default.CarCdNumberApolloPattern :
                                                            Settings.Default.CarCdNumberElsavanPattern;
                // A missing pattern setting yields null, which skips all remark matching below.
                if (string.IsNullOrEmpty(cdPattern))
                {
                    discountNumberList = null;
                }

                if (discountNumberList != null)
                {
                    var filteredRemarks =
                        bookingFile.Remarks.Where(
                            remark => categories.Contains(remark.Category) && Regex.IsMatch(remark.Text, cdPattern, RegexOptions.IgnoreCase));

                    // Only remarks in the listed categories whose text matches the pattern
                    // case-insensitively are kept; if none match, the empty collection is returned
                    // as is.
                    if (filteredRemarks.ToList().Count > 0)
                    {
                        foreach (var remark in filteredRemarks.ToList())
                        {
                            Match match = Regex.Match(remark.Text, cdPattern, RegexOptions.IgnoreCase);

                            if (match.Success)
                            {
                                // Group 1 of the pattern is read as the vendor code and group 2 as
                                // the number; a match whose vendor code is not among the known car
                                // rental vendors is dropped.
                                var currentSupplierCode = match.Groups[1].ToString();
                                if (CarRentalVendor.AllCarVendors.Any(c => c.Code == currentSupplierCode))
                                {
                                    var discountNumber = new DiscountNumber()
                                    {
                                        Vendor = currentSupplierCode,
                                        CdNumber = match.Groups[2].ToString()
                                    };
                                    discountNumberList.Add(discountNumber);
                                }
                            }
                        }
                        // When remarks matched but none had a known vendor, the result becomes
                        // null, unlike the empty collection returned when nothing matched at all.
                        if (discountNumberList.Count == 0)
                        {
                            discountNumberList = null;
                        }
                    }
                }
            }
            return discountNumberList;
        }

        private ObservableCollection<FrequentRenterNumber> LoadFrequentRenterNumbers()
        {
            var te = UIHelper.Instance.CurrentTEControl;
            var communicationFact = te.Connection.CommunicationFactory;
            var bookingFile = communicationFact.RetrieveCurrentBookingFile();
            var frequentRenterList = new ObservableCollection<FrequentRenterNumber>();
            if (bookingFile != null && bookingFile.Remarks != null)
            {
                // Uses the same pattern settings as LoadCdNumbers, but with a shorter category
                // list, case-sensitive matching on trimmed text, and every match in a remark
                // rather than only the first.
                var categories = new List<string>() { "GENERAL", "SSR", "OSI" };
                string cdPattern = IsApolloConnection() ? Settings.Default.CarCdNumberApolloPattern :
                                                            Settings.Default.CarCdNumberElsavanPattern;
                if (!string.IsNullOrEmpty(cdPattern))
                {
                    var filteredRemarks = bookingFile.Remarks.Where(rem => categories.Contains(rem.Category)).ToList();
                    if (filteredRemarks.Any())
                    {
                        foreach (var remark in filteredRemarks)
                        {
                            // With no matches the loop body does not run; Matches returns an empty
                            // collection, not null.
                            var matches = Regex.Matches(remark.Text.Trim(), cdPattern);
                            foreach (Match match in matches)
                            {
                                // Both capture groups must have taken part in the match, so a
                                // pattern branch that leaves the vendor or the number empty does
                                // not produce an entry.
                                if (match.Success && match.Groups[1].Success && match.Groups[2].Success)
                                {
                                    var currentSupplierCode = match.Groups[1].ToString();
                                    if (CarRentalVendor.AllCarVendors.Any(c => c.Code == currentSupplierCode))
                                    {
                                        var discountNumber = new FrequentRenterNumber()
                                        {
                                            Vendor = match.Groups[1].ToString(),
                                            Number = match.Groups[2].ToString()
                                        };
                                        frequentRenterList.Add(discountNumber);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Unlike LoadCdNumbers, any empty result becomes null here, including when there is no
            // booking file or no pattern.
            if (frequentRenterList.Count == 0)
            {
                frequentRenterList = null;
            }
            return frequentRenterList;
        }

        private void Search(object a)
        {
            // The form's Grid arrives as the command parameter; its BindingGroup must be set,
            // since it is read without a check.
            var grid = a as Grid;
            if (grid != null)
            {
                this.ClearValidationErrorBridge();
                // Clearing the old message first, then pushing every binding to its source before
                // the group commit, lets the commit's validation rules see the current field
                // values.
                foreach (BindingExpressionBase binding in grid.BindingGroup.BindingExpressions)
                {
                    binding.UpdateSource();
                }

                // CommitEdit runs the group validation; the outcome is read from the attached
                // Validation state of the grid rather than from this return value.
                var result = grid.BindingGroup.CommitEdit();

                if (!Validation.GetHasError(grid))
                {
                    // The busy flag is set only around SearchFunc, which runs synchronously, so it
                    // is cleared again as soon as the call returns.
                    this.RadBusyIndicatorIsBusy = true;
                    if (this.SearchFunc(this))
                    {
                        // The Close routed command is raised from the grid so that it reaches the
                        // hosting window that handles it.
                        System.Windows.Input.ApplicationCommands.Close.Execute(null, grid);
                    }
                    else
                    {
                        this.SetValidationErrorBridge(Resources.SEARCH_ERROR_MESSAGE);
                    }

                    this.RadBusyIndicatorIsBusy = false;
                }
            }
        }

        private void ReloadControls(object grid)
        {
            // Hotel entries are cleared only in hotel mode; the reset starts from the parameters
            // stored at load time and then clears distance, ratings, chain, frequent guest number
            // and country.
            if (this.SelectedSearch == 1)
            {
                this.hotelSearchViewModel.ResetHotelValues(this.hotelSearchParameters);
                this.hotelSearchViewModel.Distance = null;
                this.hotelSearchViewModel.ResetDistanceDefaultMeasurementToSettingsValue();
                this.hotelSearchViewModel.NtmMinimumRating = null;
                this.hotelSearchViewModel.NtmMaximumRating = null;
                this.hotelSearchViewModel.AaaMinimumRating = null;
                this.hotelSearchViewModel.AaaMaximumRating = null;
                this.hotelSearchViewModel.SelectedHotelChain = null;
                this.hotelSearchViewModel.FrequentGuestNumber = null;
                this.HotelSearchViewModel.SelectedCountry = null;
            }
            // The car entries are reset in both modes; in hotel mode this acts on the hidden
            // instance created by LoadControl.
            this.carSearchViewModel.ResetCarTabEntries(false);
        }

        private void ClearValidationErrorBridge()
        {
            // Marks the state as valid with no message; Search calls this before each attempt.
            this.ValidationErrorBridge = new ReturnValidationResultParameters(true, string.Empty);
        }

        private void SetValidationErrorBridge(string message)
        {
            // Marks the state as invalid and carries the message to the view's binding.
            this.ValidationErrorBridge = new ReturnValidationResultParameters(false, message);
        }
        #endregion

        /// <summary>
        /// Exposes the base class's design-mode flag through the interface.
        /// </summary>
        bool IFacilitiesSearchViewModel.IsInDesignMode => IsInDesignMode;
    }
}
