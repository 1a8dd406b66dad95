/*
 * Backs the air pricing tab. It holds the air legs and passengers shown in the grid, the quote
 * mode and the no-penalties and no-restrictions toggles, and turns them into terminal cryptic
 * entries when the send button runs. LoadData either replaces the legs and passengers from a
 * template or only copies the template's first-leg modifiers onto the current legs, then
 * recomputes the two toggles from the legs' modifiers. Commands bound from the view edit legs in
 * place, and an edit to one leg is spread to legs that share its search group or its booking-file
 * marriage number. On send, the tab's binding group must validate and commit; then the entries are
 * built by the Apollo or Elsavan service and sent, and an analytics event is logged on a
 * background task.
 */
using Autofac;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpanel.Core.Helpers;
using Fenvato.Smartpanel.Core.Interfaces;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.Properties;
using Fenvato.GallaDor.Container;
using Fenvato.TravelData;
using Fenvato.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Fenvato.Smartpanel.Interfaces.Models;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.Views;
using CommonHelper = Fenvato.Smartpanel.Core.Helpers.CommonHelper;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.ViewModels
{
    /// <summary>
    /// Air Pricing
    /// </summary>
    public class AirPricingTabViewModel : ViewModelBase
    {
        /// <summary>
        /// Resolved once in the constructor; CreateCryptic asks it for a fresh Apollo or Elsavan
        /// entries service each time an entry is built.
        /// </summary>
        private readonly ICrypticfactory crypticFactory;

        #region Main inner properties

        private bool isEnabled;
        /// <summary>
        /// Backing fields for the two toggles: the Check methods recompute them from the legs, and
        /// the Apply methods read them and push them onto every leg.
        /// </summary>
        private bool noPenaltiesChecked;
        private bool noRestrictionsChecked;
        /// <summary>
        /// When non-empty, SendPricingEntries ignores search groups and prices only the legs whose
        /// SegmentNumber appears in this text as parsed by ItineraryHelper.
        /// </summary>
        private string selectedSegments;
        /// <summary>
        /// Passed to the entries service for every entry; ExtendAirModifiers reads this field
        /// directly to decide whether availability modifiers are spread too.
        /// </summary>
        private CrypticEntryType currentPricingMode;
        /// <summary>
        /// Set by OpenContextMenu from the clicked button's DataContext and read only by
        /// RestoreDefaults; while it is null, RestoreDefaults does nothing.
        /// </summary>
        private IAirLegModel selectedAirLegViewModel;
        private IColumnsVisibilityModel airPricingColumnsVisibility;
        private ObservableCollection<IPassengerPricingModel> passengerParametersList;
        private ObservableCollection<IAirLegModel> airPricingParametersList;

        /// <summary>
        /// Command fields stay null until their property is first read, then the same instance is
        /// returned on every later read.
        /// </summary>
        private RelayCommand displayAirModifiersCommand;
        private RelayCommand updateSearchGroupOnConnectedSegmentsCommand;
        private RelayCommand restoreDefaultsCommand;
        private RelayCommand openContextMenuCommand;
        private RelayCommand applyNoPenaltiesCommand;
        private RelayCommand applyNoRestrictionsCommand;
        private RelayCommand includeOrExcludeSegmentCommand;
        #endregion

        private double _containerHeight;
        /// <summary>
        /// The radio button getters compute their text on each read instead of returning these
        /// fields; the setters are used to raise the change notification.
        /// </summary>
        private string radioButtonQuoteAndStore;
        private string radioButtonQuoteOnly;

        /// <summary>
        /// Initializes a new instance of the <see cref="AirPricingTabViewModel"/> class.
        /// </summary>
        public AirPricingTabViewModel()
        {
            // Starts with no segment selection, no passengers and one default leg, so the grid has
            // a row before LoadData runs.
            this.SelectedSegments = string.Empty;
            this.PassengerParametersList = new ObservableCollection<IPassengerPricingModel>();
            this.AirPricingParametersList = new ObservableCollection<IAirLegModel> { ResolveIAirLegModel() };
            // Must be resolved before any send, because CreateCryptic dereferences it without a
            // null check.
            this.crypticFactory = PnrAssistContainer.Instance.Resolve<ICrypticfactory>();
            this.CurrentPricingMode = CrypticEntryType.QuoteOnly;
            // Whenever the terminal connection changes, the handler re-assigns both radio button
            // labels, so bindings re-read them for the newly connected Gds.
            UIHelper.Instance.OnTerminalConnectionChanged += this.OnTerminalConnectionChanged;
            // Builds the command bar last, after the collections and the factory it relies on are
            // in place.
            this.LoadButtons();
        }

        /// <summary>
        /// Raised by ExecuteSearch just before the bound values are pushed and validated, so
        /// listeners can react before validation runs.
        /// </summary>
        public event EventHandler ValidationLaunchingEvent;

        /// <summary>
        /// Gets or sets Add NoPenalties, if air pricing should not include restrictions
        /// </summary>
        public bool NoPenaltiesChecked
        {
            get
            {
                return this.noPenaltiesChecked;
            }

            set
            {
                // Only stores and notifies; the legs are changed only when ApplyNoPenaltiesCommand
                // runs and reads this value.
                this.noPenaltiesChecked = value;
                this.OnPropertyChanged("NoPenaltiesChecked");
            }
        }

        /// <summary>
        /// Gets or sets NoRestrictions, of air pricing should include any restrictions or not 
        /// </summary>
        public bool NoRestrictionsChecked
        {
            get
            {
                return this.noRestrictionsChecked;
            }

            set
            {
                // Like NoPenaltiesChecked, setting this does not touch the legs;
                // ApplyNoRestrictionsCommand applies it.
                this.noRestrictionsChecked = value;
                this.OnPropertyChanged("NoRestrictionsChecked");
            }
        }
        
        /// <summary>
        /// Contains selected segments when exist several air legs  
        /// </summary>
        public string SelectedSegments
        {
            get
            {
                return this.selectedSegments;
            }

            set
            {
                // LoadData resets this to empty, so a segment list typed earlier does not restrict
                // a later send after a reload.
                this.selectedSegments = value;
                this.OnPropertyChanged("SelectedSegments");
            }
        }

        /// <summary>
        /// Contains current air pricing mode
        /// </summary>
        public CrypticEntryType CurrentPricingMode
        {
            get
            {
                return this.currentPricingMode;
            }

            set
            {
                // Defaults to QuoteOnly in the constructor; ExtendAirModifiers compares it with
                // AirAvailability.
                this.currentPricingMode = value;
                this.OnPropertyChanged("CurrentPricingMode");
            }
        }

        /// <summary>
        /// Gets or sets AirPricingColumnsVisibility
        /// </summary>
        public IColumnsVisibilityModel AirPricingColumnsVisibility
        {
            get
            {
                return this.airPricingColumnsVisibility;
            }

            set
            {
                this.airPricingColumnsVisibility = value;
                this.OnPropertyChanged("AirPricingColumnsVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the parameters passengers list
        /// </summary>
        public ObservableCollection<IPassengerPricingModel> PassengerParametersList
        {
            get
            {
                return this.passengerParametersList;
            }

            set
            {
                this.passengerParametersList = value;
                this.OnPropertyChanged("PassengerParametersList");
            }
        }
        

        /// <summary>
        /// Gets or sets the buttons for command bar
        /// </summary>
        public ObservableCollection<ISmartPanelButtonModel> CommandButtonsCollection { get; set; }

        /// <summary>
        /// Gets or sets the air pricing parameters list
        /// </summary>
        public ObservableCollection<IAirLegModel> AirPricingParametersList
        {
            get
            {
                return this.airPricingParametersList;
            }

            internal set
            {
                // The internal setter replaces the whole collection and notifies, so the view
                // rebinds to the new list rather than seeing item changes.
                this.airPricingParametersList = value;
                this.OnPropertyChanged("AirPricingParametersList");
            }
        }

        public double ContainerHeight
        {
            get { return _containerHeight; }
            internal set
            {
                _containerHeight = value;
                OnPropertyChanged("ContainerHeight");
            }
        }

        public string RadioButtonQuoteAndStore
        {
            get
            {
                // Reads the Gds of the current terminal connection on every access, so it needs
                // CurrentTEControl and its Connection to be set whenever the binding evaluates.
                return getRadioButtonText(
                        UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds,
                        false);
            }
            set
            {
                this.radioButtonQuoteAndStore = value;
                // Raising the notification makes the binding call the getter again, which picks up
                // the label for the connection that is current at that moment.
                this.OnPropertyChanged(nameof(RadioButtonQuoteAndStore));
            }
        }

        public string RadioButtonQuoteOnly
        {
            get
            {
                // Same lookup as RadioButtonQuoteAndStore, but with isQuoteOnly set to true it
                // returns the quote-only label.
                return getRadioButtonText(
                        UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds,
                        true);
            }
            set
            {
                this.radioButtonQuoteOnly = value;
                this.OnPropertyChanged(nameof(RadioButtonQuoteOnly));
            }
        }

        /// <summary>
        /// whether the expand to all airports at origin location option is enabled
        /// </summary>
        public bool IsExpandToAllAirportFromOriginEnabled
        {
            // This flag and the four after it are constant false, so any view element bound to
            // them always sees the option as disabled.
            get { return false; }
        }

        /// <summary>
        /// whether the expand to all airports at destination location option is enabled
        /// </summary>
        public bool IsExpandToAllAirportFromDestinationEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// whether the direct flights only option is enabled
        /// </summary>
        public bool IsDirectFlightsOnlyEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// whether the carriers option is enabled
        /// </summary>
        public bool IsCarriersEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// whether the connection option is enabled
        /// </summary>
        public bool IsConnectionOneEnabled
        {
            get { return false; }
        }
        #region Commands
        /// <summary>
        /// Gets the command to launch an area where the user can manage air modifiers for specific leg
        /// </summary>
        public RelayCommand DisplayAirModifiersCommand
        {
            // The command parameter is handed to DisplayAirModifiers as the leg to edit; a
            // parameter that is not a leg is ignored.
            get { return displayAirModifiersCommand ?? (displayAirModifiersCommand = new RelayCommand(DisplayAirModifiers)); }
        }

        /// <summary>
        /// Gets the command to restore default values
        /// </summary>
        public RelayCommand RestoreDefaultsCommand
        {
            // Ignores its parameter and acts on the leg remembered by OpenContextMenu.
            get { return restoreDefaultsCommand ?? (restoreDefaultsCommand = new RelayCommand(m => this.RestoreDefaults())); }
        }

        /// <summary>
        /// Gets the command to open the context menu of a leg
        /// </summary>
        public RelayCommand OpenContextMenuCommand
        {
            get { return openContextMenuCommand ?? (openContextMenuCommand = new RelayCommand(OpenContextMenu)); }
        }

        /// <summary>
        /// Gets command to update search group for connected segments
        /// </summary>
        public RelayCommand UpdateSearchGroupOnConnectedSegmentsCommand
        {
            // The parameter must be the leg whose search group changed; the new group is then
            // copied to its married segments.
            get { return updateSearchGroupOnConnectedSegmentsCommand ?? (updateSearchGroupOnConnectedSegmentsCommand = new RelayCommand(UpdateSearchGroupOnConnectedSegments)); }
        }
        
        /// <summary>
        /// Gets the command to apply no penalties
        /// </summary>
        public RelayCommand ApplyNoPenaltiesCommand
        {
            // Both apply commands discard their parameter and work from the current toggle values.
            get { return applyNoPenaltiesCommand ?? (applyNoPenaltiesCommand = new RelayCommand(m => this.ApplyNoPenalties())); }
        }

       /// <summary>
       /// Gets the command to apply no restrictions
       /// </summary>
        public RelayCommand ApplyNoRestrictionsCommand
        {
            get { return applyNoRestrictionsCommand ?? (applyNoRestrictionsCommand = new RelayCommand(m => this.ApplyNoRestrictions())); }
        } 
        
        /// <summary>
        /// Gets the command to include or exclude segment
        /// </summary>
        public RelayCommand IncludeOrExcludeSegmentCommand
        {
            // The parameter is the leg whose include state changed; married segments follow it.
            get { return includeOrExcludeSegmentCommand ?? (includeOrExcludeSegmentCommand = new RelayCommand(IncludeOrExcludeSegment)); }
        }
        #endregion


        /// <summary>
        /// Loads the data.
        /// </summary>
        /// <param name="template">The template.</param>
        /// <param name="updateLegsAndPassengers">True to update legs and passengers otherwise false</param>
        public void LoadData(ITemplateModel template, bool updateLegsAndPassengers)
        {
            this.SelectedSegments = string.Empty;
            // A new column visibility model is resolved on every load, with the named parameter
            // selecting the air pricing visibility mode.
            this.AirPricingColumnsVisibility = PnrAssistContainer.Instance.Resolve<IColumnsVisibilityModel>(new NamedParameter("visibilityModality", ColumnsVisibilityModality.AirPricingVisibilityMode));

           

            // True replaces legs and passengers from the template; false keeps the current legs
            // and only refreshes their fare type, account codes, cabin and modifiers from the
            // template.
            if (updateLegsAndPassengers)
            {
                this.LoadItineraryAndPassengers(template);
            }
            else
            {
                this.UpdateAirModifiers(template);
            }

            // Both toggles are recomputed after the legs change, so the checkboxes match the
            // modifiers that were just loaded.
            this.CheckNoPenaltiesApplication();
            this.CheckNoRestrictionsApplication();
        }

        private void OnValidationLaunching()
        {
            // The null-conditional call means raising with no subscribers is a no-op.
            this.ValidationLaunchingEvent?.Invoke(this, EventArgs.Empty);
        }

        private void OnTerminalConnectionChanged(object sender, TerminalConnectionChangedArgs e)
        {
            var gds = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds;
            // Elsavan gets its own pair of labels and every other Gds value gets the generic pair;
            // each assignment goes through a setter that raises the notification.
            switch (gds)
            {
                case Gds.Elsavan:
                    this.RadioButtonQuoteAndStore = Resources.AIRPRICING_RADIOBUTTON_QUOTEANDSTORE_ELSAVAN;
                    this.RadioButtonQuoteOnly = Resources.AIRPRICING_RADIOBUTTON_QUOTEONLY_ELSAVAN;
                    break;
                default:
                    this.RadioButtonQuoteAndStore = Resources.AIRPRICING_RADIOBUTTON_QUOTEANDSTORE;
                    this.RadioButtonQuoteOnly = Resources.AIRPRICING_RADIOBUTTON_QUOTEONLY;
                    break;
            }
        }

        public static IAirLegModel ResolveIAirLegModel()
        {
            // Returns a fresh leg from the container; when a cached booking file exists and has
            // air segments, its cabin starts as Unknown rather than the model's default.
            IAirLegModel legModel = PnrAssistContainer.Instance.Resolve<IAirLegModel>();
            if (Plugin.CachedBookingFile != null && Plugin.CachedBookingFile.AirSegments.Any())
            {
                legModel.SelectedClassServiceValue = ClassOfService.Unknown;
            }
            return legModel;
        }
        /// <summary>
        /// Loads command bar buttons
        /// </summary>
        private void LoadButtons()
        {
            // Called only from the constructor; the collection holds the single send button.
            this.CommandButtonsCollection = new ObservableCollection<ISmartPanelButtonModel>();

            // button Search
            ISmartPanelButtonModel buttonSearch = PnrAssistContainer.Instance.Resolve<ISmartPanelButtonModel>();

            // The button is primary and enabled from the start; its caption comes from resources,
            // and its automation id is fixed for UI automation.
            buttonSearch.IsPrimary = true;
            buttonSearch.IsEnabled = true;
            buttonSearch.ButtonCaption = Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.Properties.Resources.AIRPRICING_BUTTON_SEND;
            buttonSearch.AutomationId = "SPP_AIRPRICING_BUTTON_SEARCH";

            // The view passes its command parameter through; ExecuteSearch does nothing unless
            // that parameter is a TabControl.
            buttonSearch.ButtonCommand = new RelayCommand(m => this.ExecuteSearch(m));

            this.CommandButtonsCollection.Add(buttonSearch);
        }

        /// <summary>
        /// Loads the itinerary and passengers.
        /// </summary>
        /// <param name="template">The template.</param>
        private void LoadItineraryAndPassengers(ITemplateModel template)
        {
            // itinerary
            this.AirPricingParametersList = this.GetPricingAirLegs(template.AirSearchItinerary);

            // An empty template itinerary still leaves one default leg, so the grid is never empty
            // after a load.
            if (!this.AirPricingParametersList.Any())
            {
                // default ariLegViewModel
                IAirLegModel airLegViewModel = ResolveIAirLegModel();
                this.AirPricingParametersList = new ObservableCollection<IAirLegModel> { airLegViewModel };
            }
            else
            {
                // search group default
                this.AirPricingParametersList.ToList().ForEach(a =>
                {
                    // Every loaded leg is reset to SearchGroup1, so by default all legs are priced
                    // together in one entry.
                    a.SearchGroup = SearchGroup.SearchGroup1;
                });
            }

            // pax
            if (template.AirPricingPassengers != null && template.AirPricingPassengers.Any())
            {
                this.PassengerParametersList = new ObservableCollection<IPassengerPricingModel>(template.AirPricingPassengers);
            }
            else
            {
                // default
                IPassengerPricingModel passengerViewModel = PnrAssistContainer.Instance.Resolve<IPassengerPricingModel>();
                passengerViewModel.SelectedPassengerTypeValue = "ADT";
                passengerViewModel.PassengerNumber = 1;
                var defaultPassenger = new List<IPassengerPricingModel> { passengerViewModel };
                this.PassengerParametersList = new ObservableCollection<IPassengerPricingModel>(defaultPassenger);
            }
        }

        /// <summary>
        /// Update air modifiers on air legs
        /// </summary>
        /// <param name="template">The template</param>
        private void UpdateAirModifiers(ITemplateModel template)
        {
            // Works on a snapshot of the current legs. The first template leg is the only source
            // and is copied onto every current leg; if either side is empty, nothing changes.
            var currentAirLegs = this.AirPricingParametersList.ToList();
            if (currentAirLegs.Any())
            {
                var templateAirLeg = template.AirSearchItinerary.FirstOrDefault();
                if (templateAirLeg != null)
                {
                    foreach (var currentAirLeg in currentAirLegs)
                    {
                        currentAirLeg.FareType = templateAirLeg.FareType;
                        // New collections are built, so the current legs do not share list
                        // instances with the template leg.
                        currentAirLeg.AccountCodes = new ObservableCollection<string>(templateAirLeg.AccountCodes);
                        currentAirLeg.PolicyAccountCodes = new List<string>(templateAirLeg.PolicyAccountCodes);
                        currentAirLeg.SelectedAccountCode = templateAirLeg.SelectedAccountCode;
                        // The cabin is copied only when the ApplyCabinFromPoliciesInAirPricing
                        // setting is on; otherwise each leg keeps its own cabin.
                        if (Settings.Default.ApplyCabinFromPoliciesInAirPricing)
                        {
                            currentAirLeg.SelectedClassServiceValue = templateAirLeg.SelectedClassServiceValue;
                        }
                    }

                    // The template leg's pricing modifiers are applied to all current legs, after
                    // the per-leg fields have been set.
                    templateAirLeg.AirPricingModifiers.ApplyModifiersToLegs(currentAirLegs);
                }
            }
        }


        /// <summary>
        /// Gets the pricing air legs from current booking file
        /// </summary>
        /// <param name="currentAirLegs">The current air legs</param>
        /// <returns>Ovservable colleciton of IAirLegModel</returns>
        private ObservableCollection<IAirLegModel> GetPricingAirLegs(List<IAirLegModel> currentAirLegs)
        {
            // Deep copies keep the template's itinerary untouched; each copy is later paired with
            // its source by position.
            List<IAirLegModel> airLegsFromBookingFile = currentAirLegs.DeepCopy();

            airLegsFromBookingFile.ForEach(a =>
            {
                // IndexOf finds the copy's position so that SetLocationsToAirlegCloned can take
                // locations from the source leg at the same index.
                var bookingFileIndex = airLegsFromBookingFile.IndexOf(a);
                CommonHelper.SetLocationsToAirlegCloned(currentAirLegs[bookingFileIndex], a);
                // Example: with the setting on, a Business leg stays Business and an Unknown leg
                // becomes Economy; with the setting off, every leg becomes Economy.
                if (a.SelectedClassServiceValue.Equals(ClassOfService.Unknown) || !Settings.Default.ApplyCabinFromPoliciesInAirPricing)
                {
                    a.SelectedClassServiceValue = ClassOfService.Economy;
                }
            });

            return new ObservableCollection<IAirLegModel>(airLegsFromBookingFile);
        }

        /// <summary>
        /// Open modal where a user can definte additional search options.
        /// </summary>
        /// <param name="currentLeg">The current leg.</param>
        private void DisplayAirModifiers(object currentLeg)
        {
            if (currentLeg is IAirLegModel currentAirLeg)
            {
                // air modifiers window
                ISmartDialogWindow airModifiersWindow = (ISmartDialogWindow)UIHelper.Instance.SmartpointWindows.SingleOrDefault(m => m.SmartWindowID == NonLocalizableResources.AIRSEARCH_MODIFIERSWINDOW_ID);

                if (airModifiersWindow == null)
                {
                    airModifiersWindow = UIHelper.Instance.CreateNewSmartDialogWindow(NonLocalizableResources.AIRPRICING_MODIFIERSWINDOW_ID);
                    airModifiersWindow.Owner = (Window)UIHelper.Instance.CurrentSmartTerminalWindow;

                    // Air modifiers view
                    AirModifiersView airModifiersView = new AirModifiersView();
                    // The view model is seeded with fresh default models; the LoadData call below
                    // replaces them with the clicked leg's values.
                    airModifiersView.DataContext = new AirModifiersViewModel(
                        ResolveIAirLegModel(),
                        PnrAssistContainer.Instance.Resolve<IAirPricingModifiersModel>(),
                        PnrAssistContainer.Instance.Resolve<IAirAvailabilityModifiersModel>());

                    airModifiersWindow.Content = airModifiersView;
                    airModifiersWindow.ResizeMode = ResizeMode.NoResize;
                    airModifiersWindow.SizeToContent = SizeToContent.WidthAndHeight;
                }

                // Every time the dialog opens, it is reloaded with the clicked leg in air pricing
                // mode.
                airModifiersWindow.Title = Resources.AIRMODIFIERS_HEADER_PRICING;
                ((AirModifiersViewModel)((AirModifiersView)airModifiersWindow.Content).DataContext).LoadData(currentAirLeg, AirModifiersDisplayMode.AirPricingMode, false);

                // ShowDialog is modal; only a true result applies the changes, while false or null
                // discards them.
                bool? result = airModifiersWindow.ShowDialog();
                if (result.HasValue && result.Value)
                {
                    AirModifiersViewModel airModifiersViewModel = (AirModifiersViewModel)((AirModifiersView)airModifiersWindow.Content).DataContext;
                    this.ProcessAirModifiersResults(airModifiersViewModel, currentAirLeg);
                }
            }
        }

        /// <summary>
        /// extend the config of air modifiers to all legs based on user preferance and current pricing mode
        /// </summary>
        /// <param name="airModifiersViewModel"></param>
        /// <param name="currentAirLeg"></param>
        private void ExtendAirModifiers(AirModifiersViewModel airModifiersViewModel, IAirLegModel currentAirLeg)
        {
            // With ApplyToAllSegments set, the pricing modifiers go to every leg, and availability
            // modifiers follow only in AirAvailability mode.
            if (airModifiersViewModel.ApplyToAllSegments)
            {
                airModifiersViewModel.CurrentPricingModifiers.ApplyModifiersToLegs(AirPricingParametersList);
                if (this.currentPricingMode == CrypticEntryType.AirAvailability)
                {
                    airModifiersViewModel.CurrentAvailabilityModifiers.ApplyModifiersToLegs(AirPricingParametersList);
                }
            }

            // Runs in every case, copying the pricing modifiers to all legs in the edited leg's
            // search group.
            airModifiersViewModel.CurrentPricingModifiers.ApplyToGroup(AirPricingParametersList, currentAirLeg.SearchGroup);
        }

        /// <summary>
        /// Process configuration made on air modifers window
        /// Apply required modifications on available segments
        /// </summary>
        /// <param name="airModifiersViewModel"></param>
        /// <param name="currentAirLeg"></param>
        private void ProcessAirModifiersResults(AirModifiersViewModel airModifiersViewModel, IAirLegModel currentAirLeg)
        {
            this.ExtendAirModifiers(airModifiersViewModel, currentAirLeg);

            // The toggles are recomputed because the dialog may have changed NoRestrictions or the
            // penalty tolerance on some legs.
            this.CheckNoPenaltiesApplication();
            this.CheckNoRestrictionsApplication();
        }

        /// <summary>
        /// Executes the search.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExecuteSearch(object parameter)
        {
            // Each step of the TabControl, selected tab item, UserControl and BindingGroup chain
            // is type- and null-checked, and any mismatch ends the send silently.
            TabControl tabControl = parameter as TabControl;

            if (tabControl != null && tabControl.SelectedItem != null)
            {
                ITabItemModel tabItem = tabControl.SelectedItem as ITabItemModel;

                if (tabItem != null && tabItem.TabItemControl != null)
                {
                    UserControl currentTabUserControl = tabItem.TabItemControl as UserControl;

                    if (currentTabUserControl != null && currentTabUserControl.BindingGroup != null && currentTabUserControl.BindingGroup.BindingExpressions != null)
                    {
                        this.OnValidationLaunching();

                        foreach (BindingExpressionBase expression in currentTabUserControl.BindingGroup.BindingExpressions)
                        {
                            // UpdateSource pushes any pending edits into the view model, so the
                            // commit validates what the user actually typed.
                            expression.UpdateSource();
                        }

                        // CommitEdit returns false when a validation rule fails, in which case
                        // nothing is sent.
                        if (currentTabUserControl.BindingGroup.CommitEdit())
                        {
                            this.SendPricingEntries();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Send pricing entries to terminal
        /// </summary>
        private void SendPricingEntries()
        {
            List<IAirLegModel> airLegModels;

            // store the data to the collection entries
            List<string> crypticEntries = new List<string>();

            // Only passengers marked selected are priced; they are passed on as
            // IBasePassengerModel.
            var passengers = this.PassengerParametersList.Where(p => p.IsSelected).OfType<IBasePassengerModel>().ToList();

            // group by search group
            var airLegsGroupedBySearchGroups = this.AirPricingParametersList.Where(a => a.SearchGroup != SearchGroup.SearchGroupExcluded).GroupBy(a => a.SearchGroup);

            if (string.IsNullOrEmpty(this.selectedSegments))
            {
                // One entry per search group, in order of first appearance. Example: legs in
                // groups 1, 1 and 2 give two entries, one for the first two legs and one for the
                // third.
                foreach (var airLegsByGroup in airLegsGroupedBySearchGroups)
                {
                    airLegModels = airLegsByGroup.Select(g => g as IAirLegModel).ToList();
                    string cryptic = this.CreateCryptic(this.CurrentPricingMode, airLegModels, passengers);
                    crypticEntries.Add(cryptic);
                }
            }
            else
            {
                // A typed list yields a single entry for the matching legs, with no search group
                // filter, so excluded legs are priced when their number is listed.
                var segmentsNumber = ItineraryHelper.Instance.GetListOfSegmentNumbersFromFormat(this.selectedSegments);

                if (segmentsNumber.Any())
                {
                    airLegModels = this.AirPricingParametersList.Where(a => segmentsNumber.Any(s => a.SegmentNumber == s)).ToList();

                    // If the list parses to nothing or matches no leg, no entry is built and
                    // nothing is sent.
                    if (airLegModels.Any())
                    {
                        string cryptic = this.CreateCryptic(this.CurrentPricingMode, airLegModels, passengers);
                        crypticEntries.Add(cryptic);
                    }
                }
            }

            if (crypticEntries.Any())
            {
                // The stopwatch times only the send call; that time is logged as the response
                // time.
                Stopwatch watch = new Stopwatch();
                watch.Start();
                PanelCoreHelper.SendCrypticEntriesToTerminal(crypticEntries, false);
                watch.Stop();
                // Analytics takes the first leg of each non-excluded group, even when a typed
                // segment list chose the legs that were sent.
                var airLegModelsForAirPricingAnalyticsLogging = airLegsGroupedBySearchGroups.Select(airLegsGroup => airLegsGroup.First());
                // Logging runs on a thread-pool task, so the send returns without waiting for the
                // event to be built.
                Task.Run(() => LogAirPricingTabAnalytics(airLegModelsForAirPricingAnalyticsLogging, watch.ElapsedMilliseconds));
            }
        }

        /// <summary>
        /// Creates event that records details about the search initiated from Air Pricing action
        /// </summary>
        private void LogAirPricingTabAnalytics(IEnumerable<IAirLegModel> airLegModels, long totalResponseTime)
        {
            var modifiersUsed = this.GetAirPricingModifiers(airLegModels);
            TraceCustomEvent pricingCustomEvent = new TraceCustomEvent(NonLocalizableResources.AIR_PRICING_CUSTOM_EVENT, TraceCustomEvent.EventType.Trace, NonLocalizableResources.AIR_PRICING_CUSTOM_EVENT);
            // The PCC is added even when null; the city, state and country are added only when the
            // host settings expose AgencyInformation.
            var agencyPcc = UIHelper.Instance.CurrentTEControl.Connection?.HostUserSettings?.CurrentPcc;
            if (UIHelper.Instance.CurrentTEControl.Connection?.HostUserSettings?.CurrentAgencyInformation is AgencyInformation agencyInformation)
            {
                pricingCustomEvent.AddProperty(NonLocalizableResources.AGENCY_CITY, agencyInformation.City);
                pricingCustomEvent.AddProperty(NonLocalizableResources.AGENCY_STATE_OR_PROVINCE, agencyInformation.State);
                pricingCustomEvent.AddProperty(NonLocalizableResources.AGENCY_COUNTRY, agencyInformation.Country);
            }
            pricingCustomEvent.AddProperty(NonLocalizableResources.AGENCY_PCC, agencyPcc);
            if (modifiersUsed.Any())
            {
                // Duplicates are removed before joining and counting. Example: two groups that
                // both use tax exempt give one entry and a count of 1.
                pricingCustomEvent.AddProperty(NonLocalizableResources.MODIFIERS_USED, string.Join(";", modifiersUsed.Distinct()));
                pricingCustomEvent.AddProperty(NonLocalizableResources.MODIFIERS_COUNT, modifiersUsed.Distinct().Count());
            }

            pricingCustomEvent.AddProperty("Response Time", totalResponseTime);
            pricingCustomEvent.Execute();
        }

        /// <summary>
        /// gets the air pricing modifiers used
        /// </summary>
        /// <returns></returns>
        private List<string> GetAirPricingModifiers(IEnumerable<IAirLegModel> airLegModels)
        {
            // Collects labels from every leg into one list and keeps duplicates, which the caller
            // removes.
            var modifiersUsed = new List<string>();

            foreach (var airLegModel in airLegModels)
            {
                var pricingModifiers = airLegModel.AirPricingModifiers;

                this.GetFareModifiers(pricingModifiers, modifiersUsed);

                this.GetPenaltyModifiers(pricingModifiers, modifiersUsed);

                GetDiscountModifiers(pricingModifiers, modifiersUsed);

                GetOtherModifiers(pricingModifiers, modifiersUsed);
            }

            return modifiersUsed;
        }

        private void GetFareModifiers(IAirPricingModifiersModel airPricingModifiers, List<string> modifiersUsed)
        {
            // The two private-only flags count only while the private fields option is enabled.
            if (airPricingModifiers.PrivateFieldsEnabled)
            {
                // Modifiers - Private fields
                if (airPricingModifiers.AgencyPrivateOnly)
                {
                    modifiersUsed.Add(NonLocalizableResources.AGENCY_PRIVATE);
                }

                if (airPricingModifiers.AirlinePrivateOnly)
                {
                    modifiersUsed.Add(NonLocalizableResources.AIRLINE_PRIVATE);
                }
            }

            // Tax exempt
            if (airPricingModifiers.TaxExempt)
            {
                modifiersUsed.Add(NonLocalizableResources.TAX_EXEMPT);
            }

            // CabinDowngrade
            if (airPricingModifiers.CabinDowngrade)
            {
                modifiersUsed.Add(NonLocalizableResources.CABIN_DOWNGRADE);
            }

            // ExcludeEconomyFares
            if (airPricingModifiers.ExcludeEconomyFares)
            {
                modifiersUsed.Add(NonLocalizableResources.EXCLUDED_ECONOMY);
            }

            // AccountCodeOnly
            if (airPricingModifiers.AccountCodeEnabled && airPricingModifiers.AccountCodeOnly)
            {
                modifiersUsed.Add(NonLocalizableResources.ACCOUNT_CODE_ONLY);
            }

            // ExcludeFeesOption
            if (airPricingModifiers.ExcludeFeesOptionEnabled)
            {
                if (airPricingModifiers.ExcludeFeesAll)
                {
                    modifiersUsed.Add(NonLocalizableResources.FEES_ALL);
                }

                if (airPricingModifiers.ExcludeTicketingFees)
                {
                    modifiersUsed.Add(NonLocalizableResources.FEES_TICKETING);
                }

                if (airPricingModifiers.ExcludePaymentFees)
                {
                    modifiersUsed.Add(NonLocalizableResources.FEES_PAYMENT);
                }
            }

            // Selected account code
            if (!string.IsNullOrEmpty(airPricingModifiers.SelectedAccountCode))
            {
                modifiersUsed.Add($"{NonLocalizableResources.GDS_ACCOUNT_CODE} {airPricingModifiers.SelectedAccountCode}");
            }

            // ACH account code
            if (!string.IsNullOrEmpty(airPricingModifiers.SelectedDirectPaymentCarrierAccountCode))
            {
                // Example: account code ABC with carrier code XX is recorded as the ACH label
                // followed by " ABC:XX"; without a carrier code, the ":XX" part is left out.
                var accountCode = $"{NonLocalizableResources.ACH_ACCOUNT_CODE} {airPricingModifiers.SelectedDirectPaymentCarrierAccountCode}";

                if (!string.IsNullOrEmpty(airPricingModifiers.SelectedDirectPaymentCarrierCode))
                {
                    accountCode += $":{airPricingModifiers.SelectedDirectPaymentCarrierCode}";
                }

                modifiersUsed.Add(accountCode);
            }

            // DirectPaymentCarrierPromoCode
            if (!string.IsNullOrEmpty(airPricingModifiers.SelectedDirectPaymentCarrierPromoCode))
            {
                // Built the same way as the ACH code: the promo code, then ":" and the carrier
                // only when a carrier is set.
                var carrierPromoCode = $"{NonLocalizableResources.DIRECT_PAYMENT_CARRIER_PROMO_CODE} {airPricingModifiers.SelectedDirectPaymentCarrierPromoCode}";

                if (!string.IsNullOrEmpty(airPricingModifiers.SelectedDirectPaymentCarrierForPromoCode))
                {
                    carrierPromoCode += $":{airPricingModifiers.SelectedDirectPaymentCarrierForPromoCode}";
                }

                modifiersUsed.Add(carrierPromoCode);
            }
        }

        private void GetPenaltyModifiers(IAirPricingModifiersModel airPricingModifiers, List<string> modifiersUsed)
        {
            // NoMinimumStay
            if (airPricingModifiers.NoMinimumStay)
            {
                modifiersUsed.Add(NonLocalizableResources.NO_MIN_STAY);
            }

            // NoMaximumStay
            if (airPricingModifiers.NoMaximumStay)
            {
                modifiersUsed.Add(NonLocalizableResources.NO_MAX_STAY);
            }

            // NoAdvancedPurchase
            if (airPricingModifiers.NoAdvancedPurchase)
            {
                modifiersUsed.Add(NonLocalizableResources.NO_ADVANCED_PURCHASE);
            }

            // PenaltyTolerance
            if (airPricingModifiers.PenaltyTolerance)
            {
                // The label carries the selected tolerance value, so different tolerances count as
                // different modifiers after the duplicates are removed.
                var penaltyTolerance = $"{NonLocalizableResources.PENALTY_TOLERANCE} {airPricingModifiers.SelectedPenaltyTolerance}";
                modifiersUsed.Add(penaltyTolerance);
            }
        }

        private static void GetDiscountModifiers(IAirPricingModifiersModel pricingModifiers, List<string> modifiersUsed)
        {
            // DiscountCode
            if (!string.IsNullOrEmpty(pricingModifiers.SelectedDiscountCode.Value) && !pricingModifiers.SelectedDiscountCode.Value.Equals("--"))
            {
                // The amount, when present, is appended after a colon; otherwise only the code is
                // recorded.
                modifiersUsed.Add(string.IsNullOrEmpty(pricingModifiers.DiscountCodeAmount) ? pricingModifiers.SelectedDiscountCode.Value : $"{pricingModifiers.SelectedDiscountCode.Value}:{pricingModifiers.DiscountCodeAmount}");
            }
        }

        private static void GetOtherModifiers(IAirPricingModifiersModel pricingModifiers, List<string> modifiersUsed)
        {
            // ChannelId
            if (!string.IsNullOrEmpty(pricingModifiers.ChannelId))
            {
                modifiersUsed.Add($"{NonLocalizableResources.CHANNEL_ID}:{pricingModifiers.ChannelId}");
            }

            // Selected currency
            if (!string.IsNullOrEmpty(pricingModifiers.SelectedCurrency?.Code))
            {
                modifiersUsed.Add($"{NonLocalizableResources.CURRENCY_OVERRIDE}:{pricingModifiers.SelectedCurrency.Code}");
            }
        }

        /// <summary>
        /// Checks the NoRestrictions application.
        /// </summary>
        private void CheckNoRestrictionsApplication()
        {
            // Checked only when every leg has NoRestrictions set; with an empty leg list, Any is
            // false, so the toggle ends up checked.
            bool anyAirLegWithPenalty = this.AirPricingParametersList.Any(a => a.AirPricingModifiers.NoRestrictions == false);

            this.NoRestrictionsChecked = !anyAirLegWithPenalty;
        }

        /// <summary>
        /// Checks the NoPenalties application.
        /// </summary>
        private void CheckNoPenaltiesApplication()
        {
            // Checked only when every leg has penalty tolerance on with a value equal to 0.
            // Example: one leg on with 0 and another leg off leaves the toggle unchecked.
            bool anyAirLegWithPenalty = this.AirPricingParametersList.Any(a => !a.AirPricingModifiers.PenaltyTolerance || !a.AirPricingModifiers.SelectedPenaltyTolerance.Equals(0));

            this.NoPenaltiesChecked = !anyAirLegWithPenalty;
        }

        private void UpdateSearchGroupOnConnectedSegments(object sender)
        {
            BookingFile bookingFile;
            IAirLegModel equiAirSegmentTermDetail;
            AirSegment equiAirSegmentBookingFile;
            IAirLegModel currentAirleg;

            // Without a cached booking file, or when the sender is not a leg, nothing changes.
            if (Plugin.CachedBookingFile != null)
            {
                if ((currentAirleg = sender as IAirLegModel) != null)
                {
                    bookingFile = Plugin.CachedBookingFile;
                    equiAirSegmentBookingFile = currentAirleg.GetEquivalentAirSegment(bookingFile.AirSegments);
                    // A marriage number of 0 is treated as not married, so only the leg itself
                    // keeps its new group.
                    if (equiAirSegmentBookingFile != null && equiAirSegmentBookingFile.MarriageNumber != 0)
                    {
                        int marriageNumber = equiAirSegmentBookingFile.MarriageNumber;
                        if (bookingFile != null && bookingFile.AirSegments != null)
                        {
                            foreach (AirSegment airSegment in bookingFile.AirSegments)
                            {
                                if (airSegment.MarriageNumber == marriageNumber)
                                {
                                    // Every booking-file segment with the same marriage number is
                                    // mapped back to its grid leg, and that leg takes the edited
                                    // leg's search group. Example: legs 1 and 2 share marriage
                                    // number 3, and moving leg 1 to group 2 also moves leg 2.
                                    equiAirSegmentTermDetail = airSegment.GetEquivalentLegViewModel(AirPricingParametersList);
                                    if (equiAirSegmentTermDetail != null && currentAirleg != null && currentAirleg.SearchGroup != equiAirSegmentTermDetail.SearchGroup)
                                    {
                                        equiAirSegmentTermDetail.SearchGroup = currentAirleg.SearchGroup;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void OpenContextMenu(object obj)
        {
            var button = obj as Button;
            // The menu opens only when the button has a context menu with a DataContext set.
            if (button is not null && button.ContextMenu is not null && button.ContextMenu.DataContext is not null)
            {
                ContextMenu contextMenu = button.ContextMenu;
                contextMenu.IsOpen = true;
                // The menu's DataContext is switched to this view model so its items bind to these
                // commands; the button's leg is remembered for RestoreDefaults.
                contextMenu.DataContext = this;
                selectedAirLegViewModel = button.DataContext as IAirLegModel;
            }
        }

        private void RestoreDefaults()
        {
          if (this.selectedAirLegViewModel != null)
            {
                // A fresh modifiers model from the container replaces the leg's modifiers, and
                // ApplyToGroup then copies it to every leg in the same search group.
                this.selectedAirLegViewModel.AirPricingModifiers = PnrAssistContainer.Instance.Resolve<IAirPricingModifiersModel>();
                this.selectedAirLegViewModel.AirPricingModifiers.ApplyToGroup(this.AirPricingParametersList, this.selectedAirLegViewModel.SearchGroup);
            }
        }

        private void ApplyNoPenalties()
        {
            if (this.airPricingParametersList.Any())
            {
                foreach (var airPricingViewModel in this.AirPricingParametersList)
                {
                    IAirPricingModifiersModel manageModifiers = airPricingViewModel.AirPricingModifiers;

                    // Checked turns tolerance on with value 0 on every leg; unchecked turns it off
                    // and also resets the value to 0.
                    if (this.NoPenaltiesChecked)
                    {
                        manageModifiers.PenaltyTolerance = true;
                        manageModifiers.SelectedPenaltyTolerance = 0;
                    }
                    else
                    {
                        manageModifiers.PenaltyTolerance = false;
                        manageModifiers.SelectedPenaltyTolerance = 0;
                    }

                    // The same instance is assigned back, which runs the leg's AirPricingModifiers
                    // setter.
                    airPricingViewModel.AirPricingModifiers = manageModifiers;
                }
            }
        }

        private void ApplyNoRestrictions()
        {
            if (this.airPricingParametersList.Any())
            {
                foreach (var airPricingViewModel in this.AirPricingParametersList)
                {
                    IAirPricingModifiersModel manageModifiers = airPricingViewModel.AirPricingModifiers;

                    // Checked sets NoRestrictions on each leg and forces NoPenaltiesChecked on.
                    // Unchecked clears minimum stay, maximum stay and advance purchase and forces
                    // it off; it is set on every pass, with the same value each time.
                    if (this.NoRestrictionsChecked)
                    {
                        this.NoPenaltiesChecked = true;
                        airPricingViewModel.AirPricingModifiers.NoRestrictions = true;
                    }
                    else
                    {
                        this.NoPenaltiesChecked = false;
                        airPricingViewModel.AirPricingModifiers.NoMinimumStay = false;
                        airPricingViewModel.AirPricingModifiers.NoMaximumStay = false;
                        airPricingViewModel.AirPricingModifiers.NoAdvancedPurchase = false;
                    }

                    airPricingViewModel.AirPricingModifiers = manageModifiers;
                }

                // Runs once after the loop, so the penalty tolerance on every leg follows the
                // NoPenaltiesChecked value forced above.
                this.ApplyNoPenalties();
            }
        }

        private void IncludeOrExcludeSegment(object sender)
        {
            if (sender != null)
            {
                IAirLegModel currentAirleg = sender as IAirLegModel;

                if (currentAirleg is not null)
                {
                    // Included legs always return to SearchGroup1 rather than their earlier group;
                    // excluded legs move to SearchGroupExcluded, which SendPricingEntries filters
                    // out.
                    currentAirleg.SearchGroup = currentAirleg.IsIncluded ? SearchGroup.SearchGroup1 : SearchGroup.SearchGroupExcluded;

                    BookingFile bookingFile = Plugin.CachedBookingFile;
                    if (bookingFile == null)
                    {
                        // Without a cached booking file, only the clicked leg changes.
                        return;
                    }

                    var equiAirSegmentBookingFile = currentAirleg.GetEquivalentAirSegment(bookingFile.AirSegments);

                    if (equiAirSegmentBookingFile != null && equiAirSegmentBookingFile.MarriageNumber != 0)
                    {
                        var marriageNumber = equiAirSegmentBookingFile.MarriageNumber;
                        foreach (AirSegment airSegment in bookingFile.AirSegments)
                        {
                            if (airSegment.MarriageNumber == marriageNumber)
                            {
                                var equiAirSegmentTermDetail = airSegment.GetEquivalentLegViewModel(AirPricingParametersList);
                                // Married legs whose include state differs take both the clicked
                                // leg's IsIncluded and its search group, so a married pair is sent
                                // or skipped together.
                                if (equiAirSegmentTermDetail != null && currentAirleg.IsIncluded != equiAirSegmentTermDetail.IsIncluded)
                                {
                                    equiAirSegmentTermDetail.IsIncluded = currentAirleg.IsIncluded;
                                    equiAirSegmentTermDetail.SearchGroup = currentAirleg.SearchGroup;
                                }
                            }

                        }
                    }
                }
            }
        }

        private string getRadioButtonText(Gds gds, bool isQuoteOnly)
        {
            string radioButtonText = string.Empty;

            // Elsavan uses its own quote-only and quote-and-store labels; every other Gds value
            // uses the generic pair.
            switch (gds)
            {
                case Gds.Elsavan:
                    if (isQuoteOnly)
                    {
                        radioButtonText = Resources.AIRPRICING_RADIOBUTTON_QUOTEONLY_ELSAVAN;
                    }
                    else
                    {
                        radioButtonText = Resources.AIRPRICING_RADIOBUTTON_QUOTEANDSTORE_ELSAVAN;
                    }
                    break;
                default:
                    if (isQuoteOnly)
                    {
                        radioButtonText = Resources.AIRPRICING_RADIOBUTTON_QUOTEONLY;
                    }
                    else
                    {
                        radioButtonText = Resources.AIRPRICING_RADIOBUTTON_QUOTEANDSTORE;
                    }
                    break;

            }
            return radioButtonText;
        }

        /// <summary>
        /// Returns one entry string built from the mode, legs and passengers; SendPricingEntries
        /// calls it once per entry.
        /// </summary>
        private string CreateCryptic(CrypticEntryType crypticEntryType, IList<IAirLegModel> airLegModels, IList<IBasePassengerModel> basePassengerModels)
        {
            // Every connection that is not Apollo, Elsavan included, uses the Elsavan entry
            // service.
            if (!CommonHelper.IsApolloConnection())
            {
                return this.crypticFactory.CreateElsavanEntriesService().CreateRequestedEntry(crypticEntryType, airLegModels, basePassengerModels);
            }
            else
            {
                return this.crypticFactory.CreateApolloEntriesService().CreateRequestedEntry(crypticEntryType, airLegModels, basePassengerModels);
            }
        }
    }
}
