/*
 * Coordinates a combined flight-shopping and hotel-search form so that both halves stay in step
 * and share one search action. Loading parameters builds the air view model from the last
 * availability origin and destination stored for the current terminal control, then the hotel view
 * model, then listens to the air view model and copies the destination city, its focus loss and
 * both dates into the hotel side. The search command pushes and validates the bound grid, runs the
 * caller's callback and either closes the window or shows an error. The reset command restores the
 * hotel fields from the parameters kept at load time.
 */
namespace Fenvato.Smartpoint.Controls.Search.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Fenvato.MvvmHelper;
    using Fenvato.MvvmHelper.Models;
    using Fenvato.MvvmHelper.ViewModels;
    using Fenvato.Smartpoint.CommonLibrary.Controls.CalendarViewer.ViewModels;
    using Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels;
    using Fenvato.Smartpoint.CommonLibrary.Model;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Controls.Search.Helpers;
    using Fenvato.Smartpoint.Controls.Search.Models;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.Properties;

    /// <summary>
    /// Flight Selector and Hotel control view model.
    /// </summary>
    public sealed class FsAndHotelContainerViewModel : ViewModelBase
    {
        /// <summary>
        /// the search command.
        /// </summary>
        private RelayCommand searchCommand;

        /// <summary>
        /// The reset command.
        /// </summary>
        private RelayCommand resetCommand;

        /// <summary>
        /// Selected tab index.
        /// </summary>
        private int selectedTabIndex;

        /// <summary>
        /// SearchCallbackFunc  Func indicate a bool value.
        /// </summary>
        private Func<FsAndHotelContainerViewModel, bool> searchCallbackFunc;

        /// <summary>
        /// airAvailabilityAndFsViewModel 
        /// </summary>
        private AirAvailabilityAndFsViewModel airAvailabilityAndFsViewModel;

        /// <summary>
        /// hotelSearchViewModel obtain.
        /// </summary>
        private HotelSearchViewModel hotelSearchViewModel;

        /// <summary>
        ///HotelSearchParameters obtain.
        /// </summary>
        private HotelSearchParameters hotelSearchParameters;

        /// <summary>
        /// ValidationResult Parameters obtain.
        /// </summary>
        private ReturnValidationResultParameters validationErrorBridge = new ReturnValidationResultParameters(true, string.Empty);

        /// <summary>
        ///RadBusyIndicatorIsBusy obtain.
        /// </summary>
        private bool radBusyIndicatorIsBusy;

        /// <summary>
        /// reset buttom visibility.
        /// </summary> 
        private Visibility resetButtonVisibility = Visibility.Collapsed;

        /// <summary>
        /// Initializes a new instance of the FsAndHotelContainerViewModel class.
        /// </summary> 
        public FsAndHotelContainerViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the FsAndHotelContainerViewModel class.
        /// </summary>
        /// <param name="parameters">FsAndHotelContainer Parameters</param>
        public FsAndHotelContainerViewModel(FsAndHotelContainerParameters parameters)
        {
            // Goes through LoadParameters; a null argument leaves both child view models unset,
            // the same as the parameterless constructor.
            this.LoadParameters(parameters);
        }

        /// <summary>
        /// Gets or sets AirAvailabilityAndFsViewModel.
        /// </summary> 
        public AirAvailabilityAndFsViewModel AirAvailabilityAndFsViewModel
        {
            get
            {
                return this.airAvailabilityAndFsViewModel;
            }

            set
            {
                this.airAvailabilityAndFsViewModel = value;
                this.OnPropertyChanged("AirAvailabilityAndFsViewModel");
            }
        }

        /// <summary>
        /// Gets or sets HotelSearchViewModel.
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
        /// Gets or sets the reset button visibility.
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
        /// Gets reset buttom command.
        /// </summary>
        public ICommand ResetCommand
        {
            get
            {
                // Built on first read and cached, so every binding gets the same command; the
                // command parameter is handed to ReloadControls.
                this.resetCommand = this.resetCommand ?? new RelayCommand(reloadHotelControl => this.ReloadControls(reloadHotelControl));

                return this.resetCommand;
            }
        }

        /// <summary>
        /// Gets or sets selected tab index.
        /// </summary>
        public int SelectedTabIndex
        {
            get
            {
                return this.selectedTabIndex;
            }

            set
            {
                this.selectedTabIndex = value;
                // The reset button shows only on the tab with index 1 and only when a last hotel
                // availability command exists; for example, index 1 with an empty command string,
                // or index 0 with any command, collapses it.
                string lastAvailabilityUsedCommand = HotelSearchViewModelAdapter.GetLastHotelAvailabilityUsedCommand();

                if (this.selectedTabIndex == 1 && !String.IsNullOrEmpty(lastAvailabilityUsedCommand))
                {
                    this.ResetButtonVisibility = Visibility.Visible;
                }
                else
                {
                    this.ResetButtonVisibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Gets or sets search callback function. This function returns true if the search has been done.
        /// </summary>
        public Func<FsAndHotelContainerViewModel, bool> SearchCallbackFunc
        {
            get
            {
                return this.searchCallbackFunc;
            }

            set
            {
                this.searchCallbackFunc = value;
                this.OnPropertyChanged("SearchCallbackFunc");
            }
        }

        /// <summary>
        /// Gets or sets ValidationErrorBridge.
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
        /// Gets or sets RadBusyIndicatorIsBusy.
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
        /// Gets Display Name.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                // Returns the full runtime type name, so the value is the same for every instance.
                return GetType().ToString();
            }
        }

        /// <summary>
        /// Gets the search command.
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                this.searchCommand = this.searchCommand ?? new RelayCommand(a => this.Search(a));

                return this.searchCommand;
            }
        }

        /// <summary>
        /// Loads and initializes the FsAndHotelContainerViewModel.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public void LoadParameters(FsAndHotelContainerParameters parameters)
        {
            // Null parameters are ignored, so no child view models are created and no handler is
            // attached.
            if (parameters != null)
            {
                this.InitializeAirAvailavilityAndFsViewModel(parameters);
                this.InitializeHotelSearchViewModel(parameters);
                // Subscribed only after both initializers have run, because the handler writes
                // into HotelSearchViewModel and needs it to exist.
                this.AirAvailabilityAndFsViewModel.PropertyChanged += this.AirAvailabilityAndFsViewModel_PropertyChanged;


                // Search invokes this callback to do the actual search; a true result closes the
                // form, false shows the search error message.
                this.SearchCallbackFunc = parameters.SearchCallbackFunc;
            }
        }

        /// <summary>
        /// This method is called when a property is changing on the AirAvailabilityAndFsViewModel.
        /// </summary>
        /// <param name="sender">The object which changed.</param>
        /// <param name="e">the event parameters</param>
        private void AirAvailabilityAndFsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these four property names are forwarded to the hotel side; any other change is
            // ignored. Dates lose their time part through .Date, with StartDate becoming
            // ArrivalDate and EndDate becoming DepartureDate.
            switch (e.PropertyName)
            {
                case "CityComboControlVMDestinationSelectedCity":
                    this.HotelSearchViewModel.CityComboControlVM.SelectedCity = this.AirAvailabilityAndFsViewModel.CityComboControlVMDestination.SelectedCity;
                    break;

                case "CityComboControlVMDestinationLocationLostFocus":
                    this.HotelSearchViewModel.CityComboControlVM.LocationLostFocus();
                    break;

                case "AirAvailabilityAndFsViewModelSelectedDate":
                    this.HotelSearchViewModel.ArrivalDate = this.AirAvailabilityAndFsViewModel.StartDate.Date;
                    break;

                case "AirAvailabilityAndFsViewModelSelectedDate1":
                    this.HotelSearchViewModel.DepartureDate = this.AirAvailabilityAndFsViewModel.EndDate.Date;
                    break;
            }
        }

        /// <summary>
        /// Initializes the AirAvailavilityAndFs view model.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        private void InitializeAirAvailavilityAndFsViewModel(FsAndHotelContainerParameters parameters)
        {
            TEControl currentTEControl = UIHelper.Instance.CurrentTEControl;
            // Both stored dictionaries must exist before the air view model is built; otherwise it
            // stays unset. Inside, each lookup is keyed by the current terminal control and gives
            // null when that control has no entry.
            if ((SearchHelper.LastAvailOrigin != null) && (SearchHelper.LastAvailDestination != null))
            {
                this.AirAvailabilityAndFsViewModel = new AirAvailabilityAndFsViewModel(
                    SearchHelper.LastAvailOrigin.ContainsKey(currentTEControl) ? SearchHelper.LastAvailOrigin[currentTEControl] : null,
                    SearchHelper.LastAvailDestination.ContainsKey(currentTEControl) ? SearchHelper.LastAvailDestination[currentTEControl] : null);

                if (this.AirAvailabilityAndFsViewModel != null)
                {
                    // Puts the shared view model into its shopping layout, hiding the plain
                    // availability controls.
                    this.AirAvailabilityAndFsViewModel.AirAvailabilityControlsVisibility = Visibility.Collapsed;
                    this.AirAvailabilityAndFsViewModel.FocalpointShoppingControlsVisibility = Visibility.Visible;
                    // A missing start or end date falls back to today at midnight, so a caller
                    // that passes neither date gets a same-day range.
                    this.AirAvailabilityAndFsViewModel.StartDate = parameters.StartDate ?? DateTime.Now.Date;
                    this.AirAvailabilityAndFsViewModel.EndDate = parameters.EndDate ?? DateTime.Now.Date;
                    this.AirAvailabilityAndFsViewModel.SelectedPassengers = parameters.AdultsCount;
                }
            }
        }

        /// <summary>
        /// Initializes the hotel search view model.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        private void InitializeHotelSearchViewModel(FsAndHotelContainerParameters parameters)
        {
            TEControl currentTEControl = UIHelper.Instance.CurrentTEControl;
            this.HotelSearchViewModel = new HotelSearchViewModel();
            // The IATA code prefers the last availability destination for this control, then the
            // last hotel and car origin, else null. The dates here fall back to DateTime.Now with
            // its time of day, unlike the air side. This object is kept so that ReloadControls can
            // restore from it later.
            this.hotelSearchParameters = new HotelSearchParameters
            {
                VisibilityHotel = Visibility.Visible,
                IataLocationCode = SearchHelper.LastAvailDestination.ContainsKey(currentTEControl) ? SearchHelper.LastAvailDestination[currentTEControl] : SearchHelper.LastHotelAndCarOrigin.ContainsKey(currentTEControl) ? SearchHelper.LastHotelAndCarOrigin[currentTEControl] : null,
                StartDate = parameters.StartDate ?? DateTime.Now,
                EndDate = parameters.EndDate ?? DateTime.Now,
                CommunicationFact = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory,
                AdultNumber = parameters.AdultsCount.ToString()
            };

            this.HotelSearchViewModel.LoadSegmentValues(this.hotelSearchParameters);

            // The adapter runs only when neither date was supplied; a caller that passes at least
            // one date keeps the values just loaded.
            if (!parameters.StartDate.HasValue && !parameters.EndDate.HasValue)
            {
                var adapterLoaded = HotelSearchViewModelAdapter.Adapt(this.HotelSearchViewModel);
            }

            // Runs after the values are loaded, so the combo width is worked out from the loaded
            // segment values.
            this.HotelSearchViewModel.MethodChangeWidthCombo();
        }

        /// <summary>
        /// Searches the flight availability with the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void Search(object parameter)
        {
            // Anything other than a Grid makes the command do nothing, and then the listener is
            // not detached either.
            Grid grid = parameter as Grid;
            if (grid != null)
            {
                // Detached while the bindings are pushed, so the property changes raised by
                // updating the air sources do not run the sync handler and overwrite hotel fields
                // the user edited. It is reattached at the end of this branch whether or not
                // validation passes.
                this.AirAvailabilityAndFsViewModel.PropertyChanged -= this.AirAvailabilityAndFsViewModel_PropertyChanged;
                // Clears any earlier error first, so a stale message is not shown alongside a new
                // validation result.
                this.ClearValidationErrorBridge();

                // Each binding expression writes its target value back to its source before the
                // group commit runs its validation rules.
                foreach (var bindingExpression in grid.BindingGroup.BindingExpressions)
                {
                    bindingExpression.UpdateSource();
                }

                var itemCommited = grid.BindingGroup.CommitEdit();

                // When any validation error remains on the grid, no search runs and the busy flag
                // is left untouched.
                if (!Validation.GetHasError(grid))
                {
                    // The busy indicator is raised before the synchronous callback and lowered
                    // after it on both the success and the failure path.
                    this.RadBusyIndicatorIsBusy = true;

                    if (this.SearchCallbackFunc.Invoke(this))
                    {
                        // Routes the Close command from the grid, so the window or host that
                        // handles Close shuts the form after a successful search.
                        ApplicationCommands.Close.Execute(null, grid);
                    }
                    else
                    {
                        // A false result keeps the form open and puts the localized search error
                        // into the bridge with its valid flag false.
                        this.SetValidationErrorBridge(Resources.SEARCH_ERROR_MESSAGE);
                    }

                    this.RadBusyIndicatorIsBusy = false;
                }

                this.AirAvailabilityAndFsViewModel.PropertyChanged += this.AirAvailabilityAndFsViewModel_PropertyChanged;
            }
        }

        /// <summary>
        /// Reset  all value actived.
        /// </summary>       
        /// <param name="reloadHotelControl">form hotel actived </param>
        private void ReloadControls(object reloadHotelControl)
        {
            // Restores the hotel fields from the parameters captured during initialization, then
            // clears the distance, rating, chain, guest number and country filters one by one,
            // since these are set to null or reset here on their own. The distance measurement
            // goes back to its settings default.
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

        /// <summary>
        /// Clears the validation error on bridge.
        /// </summary>
        private void ClearValidationErrorBridge()
        {
            // A true flag with an empty message stands for a valid state with no error to show.
            this.ValidationErrorBridge = new ReturnValidationResultParameters(true, string.Empty);
        }

        /// <summary>
        /// Sets the validation error on bridge.
        /// </summary>
        /// <param name="message">The message.</param>
        private void SetValidationErrorBridge(string message)
        {
            // A false flag carries the message to the bound view as a validation failure.
            this.ValidationErrorBridge = new ReturnValidationResultParameters(false, message);
        }
    }
}
