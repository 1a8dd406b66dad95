/*
 * Wraps each alternative fare in an OptionViewModel and splits the options into a benchmarking
 * list (options whose IsAddTripQ is false when wrapped) and an offers list, whose contents depend
 * on the account's ApplyAutomatic flag. The constructor then clears the trip-quote and document
 * flags on options that don't show those settings. Apply checks reason codes on both lists,
 * documents the flagged options between starting and end remarks, sends flagged options to trip
 * quotes, refreshes the booking file and closes the window. Book and Rebook hand an option's
 * search object and segments to a ShoppingManager.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Model;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.MvvmHelper.ViewModels;
using ButtonCommand = Microsoft.Expression.Interactivity.Core.ActionCommand;
using RelayCommand = Fenvato.MvvmHelper.RelayCommand;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Properties;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.ViewModel
{
    public class BenchmarkingViewModel : ViewModelBase
    {
        private bool _applySameRulesOfAutomaticBenchmarking;
        private readonly CorporateAccount _currentFlow;
        /// <summary>
        /// Every wrapped fare; Apply reads the IsDocument and IsAddTripQ flags only from these
        /// instances.
        /// </summary>
        private readonly System.Collections.Generic.List<OptionViewModel> _allOptions;
        private readonly Collection<OptionViewModel> _autoOffers;
        private readonly Collection<OptionViewModel> _benchmarkingOffers;
        private readonly ButtonCommand _btnApply;
        private readonly RelayCommand _btnBook;
        private readonly RelayCommand _btnRebook;
        private readonly IShoppingManager _shoppingManager;
        private OptionViewModel _filedFare;
        private string _errorMessage;
        private bool _isBenchMarkingTabSelected;
        private bool _isOffersTabSelected;
        private bool _hasErrors;
        private readonly ISmartpointCoreService smartpointCoreService;

        public BenchmarkingViewModel(Collection<OptionModel> alternativefares, CorporateAccount currentFlow, ISmartpointCoreService smartpointCoreService)
        {
            this.smartpointCoreService = smartpointCoreService;
            _currentFlow = currentFlow;
            // Read once here, so a later change to ApplyAutomatic does not rebuild the lists.
            this._applySameRulesOfAutomaticBenchmarking = _currentFlow.ApplyAutomatic;

            this._isBenchMarkingTabSelected = true;

            this._allOptions = alternativefares.Select(o => new OptionViewModel(o, smartpointCoreService)).ToList();
            // The filter runs once, so toggling IsAddTripQ later does not move an option between
            // tabs.
            this._benchmarkingOffers = new Collection<OptionViewModel>(this._allOptions.Where(y => !y.IsAddTripQ).ToList());

            if (this._applySameRulesOfAutomaticBenchmarking)
            {
                //Use the same offers of the Automatic Benchmarking tab
                this._autoOffers = new Collection<OptionViewModel>(this._benchmarkingOffers.Select(item => (OptionViewModel)item.Clone()).ToList());
                // A clone gets IsAddTripQ only when it has at least one fare and ShowIsTripQuotes
                // is true; IsDocument is always cleared.
                foreach (var autoOffer in this._autoOffers)
                {
                    if (autoOffer.Fares != null && autoOffer.Fares.Any() && autoOffer.ShowIsTripQuotes)
                    {
                        autoOffer.IsAddTripQ = true;
                    }
                    else
                    {
                        autoOffer.IsAddTripQ = false;
                    }

                    autoOffer.IsDocument = false;
                }
            }
            else
            {
                // These are the same instances held in _allOptions, so clearing IsAddTripQ below
                // also keeps Apply from sending fare-less options to trip quotes, though they stay
                // listed.
                this._autoOffers = new Collection<OptionViewModel>(this._allOptions.Where(y => y.IsAddTripQ).ToList());

                foreach (var autoOffer in this._autoOffers)
                {
                    if (autoOffer.Fares == null || !autoOffer.Fares.Any())
                    {
                        autoOffer.IsAddTripQ = false;
                    }
                }
            }

            //In case that one option has not setting to TQ then it should be set isTripQ to false
            foreach (var item in this._allOptions)
            {
                // Runs after both branches and overrides them for items in _allOptions; e.g. an
                // offer with ShowIsTripQuotes false ends with IsAddTripQ false.
                if (item.ShowIsTripQuotes == false)
                {
                    item.IsAddTripQ = false;
                }

                if (item.ShowIsDocument == false)
                {
                    item.IsDocument = false;
                }
            }

            this._btnApply = new ButtonCommand(this.Apply);
            this._btnRebook = new RelayCommand(this.RebookCommand);
            this._btnBook = new RelayCommand(this.BookCommand);
            this._shoppingManager = new ShoppingManager();
        }

        public bool IsBenchMarkingTabSelected
        {
            get
            {
                return this._isBenchMarkingTabSelected;
            }

            set
            {
                // Setting this does not clear IsOffersTabSelected; ValidateTab sets one of the two
                // to true to point at the tab holding the error.
                this._isBenchMarkingTabSelected = value;
                OnPropertyChanged("IsBenchMarkingTabSelected");
            }
        }

        public bool IsOffersTabSelected
        {
            get
            {
                return this._isOffersTabSelected;
            }

            set
            {
                this._isOffersTabSelected = value;
                OnPropertyChanged("IsOffersTabSelected");
            }
        }

        public string ErrorMessage
        {
            get
            {
                return this._errorMessage;
            }

            set
            {
                this._errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Null unless assigned from outside; Rebook passes it to the shopping manager.
        /// </summary>
        public AirFiledFareQuote CurrentFileFareObject { get; set; }

        public Collection<OptionViewModel> AutoOffers
        {
            get { return this._autoOffers; }
        }

        public Collection<OptionViewModel> BenchmarkingOffers
        {
            get { return this._benchmarkingOffers; }
        }

        /// <summary>
        /// No change notification is raised; Apply passes this to each documented option.
        /// </summary>
        public OptionViewModel FiledFare
        {
            get
            {
                return this._filedFare;
            }

            set
            {
                this._filedFare = value;
            }
        }

        /// <summary>
        /// Computed on each read with no change notification.
        /// </summary>
        public bool ExistOfferItems
        {
            get
            {
                return this.AutoOffers.Count > 0;
            }
        }

        private void Apply()
        {
            if (this.ValidateControls())
            {
                // Remarks are added only when at least one option is documented, so no empty start
                // and end remark block is written.
                if (this._allOptions.Any(o => o.IsDocument))
                {
                    BenchmarkingFareHelper.AddStartingRemarks();

                    foreach (var optionViewModel in this._allOptions.Where(o => o.IsDocument))
                    {
                        optionViewModel.DoDocument(this.FiledFare);
                    }

                    BenchmarkingFareHelper.AddEndRemarksIfRequired();
                }

                // Trip quotes are sent after all documenting has finished.
                foreach (var optionViewModel in this._allOptions.Where(o => o.IsAddTripQ))
                {
                    optionViewModel.SendToTripQuotes();
                }

                // The booking file is refreshed before the window, identified by a resource
                // string, is closed.
                Fenvato.Smartpoint.Helpers.PNR.PnrHelper.Instance.RefreshCurrentBookingFile();
                this.smartpointCoreService.CloseWindowByWindowID(Resources.BenchmarkingFareHelper_Fare_Reporting);
                
            }
            else
            {
                // Nothing in this class sets HasErrors back to false.
                this.HasErrors = true;
            }
        }

        public bool HasErrors
        {
            get
            {
                return this._hasErrors;
            }

            set
            {
                this._hasErrors = value;
                OnPropertyChanged("HasErrors");
            }
        }

        private bool ValidateControls()
        {
            //When you press the ">" button, and you have no selected any value and the zone is red, an exception is throwed, because the 
            //selected value is null in the backend, but when automatic validation is done, the datatrigger is pressing 
            //the Reason code reason, but the data of the textbox is not binded correctly.
            //If we validate manually, we can avoid those exceptions.

            if (!this.ValidateTab(this._benchmarkingOffers, isAutomaticBenchmarkingTab: true) ||
                !this.ValidateTab(this._autoOffers, isAutomaticBenchmarkingTab: false))
            {
                return false;
            }

            return true;
        }

        private bool ValidateTab(Collection<OptionViewModel> optionViewModels, bool isAutomaticBenchmarkingTab)
        {
            // A null or empty list counts as valid and leaves ErrorMessage unchanged.
            if (optionViewModels != null && optionViewModels.Any())
            {
                // Cleared for each non-empty list, so the message reflects the last list checked.
                this.ErrorMessage = string.Empty;

                //The reason code should be validated in inverse order, so backwards internal paths are correctly validated.
                var reversedOptionsList = new System.Collections.Generic.List<OptionViewModel>(optionViewModels);
                reversedOptionsList.Reverse();

                // Only options marked IsDocument with non-null ReasonCodes are checked; ToList
                // makes Validate run on every one of their reason codes, in reversed option order.
                var validationResult = reversedOptionsList
                    .Where(o => o.IsDocument && o.ReasonCodes != null)
                    .SelectMany(o => o.ReasonCodes)
                    .Where(r => r.Validate() == false)
                    .ToList();

                if (validationResult.Any())
                {
                    this.ErrorMessage = Fenvato.GallaDor.Utils.Properties.Resources.DefaultErrorMessage;

                    if (isAutomaticBenchmarkingTab)
                    {
                        this.IsBenchMarkingTabSelected = true;
                    }
                    else
                    {
                        this.IsOffersTabSelected = true;
                    }

                    // Only the first failure is marked, which is the one from the option latest in
                    // the original order; e.g. with failing codes in options A and C, C's code is
                    // marked.
                    validationResult.First().ReasonCodeHasErrors = true;
                    return false;
                }

                return true;
            }

            return true;
        }

        public RelayCommand BtnClose
        {
            get
            {
                // A new command is built on every read; it runs CloseWindow with a null parameter
                // and target.
                return new RelayCommand(
                    o =>
                    {
                        SmartpointCommands.CloseWindow.Execute(null, null); 
                    });
            }
        }

        public RelayCommand Book
        {
            get { return this._btnBook; }
        }

        public RelayCommand Rebook
        {
            get { return this._btnRebook; }
        }

        public ButtonCommand BtnApply
        {
            get { return this._btnApply; }
        }

        private void BookCommand(object option)
        {
           // The parameter must be an OptionViewModel, or the cast throws; its wrapped segments
           // are unwrapped into a new AirSegment collection.
           var optionVM = (OptionViewModel)option;
           this._shoppingManager.Book(optionVM,
                optionVM.SearchObject,
                new Collection<AirSegment>(optionVM.Segments.Select(x => x.Segment).ToList()));
        }

        private void RebookCommand(object option)
        {
            var optionVM = (OptionViewModel)option;
            // Like Book, but also passes CurrentFileFareObject.
            this._shoppingManager.Rebook(optionVM, optionVM.SearchObject, this.CurrentFileFareObject,
                new Collection<AirSegment>(optionVM.Segments.Select(x => x.Segment).ToList()));
        }
    }
}
