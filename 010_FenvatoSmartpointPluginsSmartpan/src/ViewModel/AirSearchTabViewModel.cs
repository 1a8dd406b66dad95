using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Autofac;
using Fenvato.GallaDor.Container;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpanel.Core.Helpers;
using Fenvato.Smartpanel.Core.Interfaces;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Properties;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Views;
using CommonHelper = Fenvato.Smartpanel.Core.Helpers.CommonHelper;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.ViewModel
{
    /// <summary>
    /// The air search tab: the legs and passengers of a new search, sent to the terminal as
    /// availability entries (one per leg) or as low fare shop entries (one per search group),
    /// built by the entries service of the connected host.
    /// </summary>
    public class AirSearchTabViewModel : ViewModelBase
    {
        private const string PolicyTimeOfDay = "POLICY";

        private readonly ICrypticfactory crypticFactory;
        private ObservableCollection<IAirLegModel> airSearchParametersList;
        private IColumnsVisibilityModel airSearchColumnsVisibility;
        private AirSearchModes currentSearchMode;
        private double containerHeight;
        private Action<List<IAirLegModel>> airSearchAction;
        private RelayCommand displayAirModifiersCommand;

        public AirSearchTabViewModel()
        {
            this.crypticFactory = PnrAssistContainer.Instance.Resolve<ICrypticfactory>();
            this.PassengersSelectionViewModel = new PassengersSelectionViewModel();
            // One empty leg, so the grid is never empty before a template is loaded.
            this.AirSearchParametersList = new ObservableCollection<IAirLegModel> { Plugin.ResolveIAirLegModel() };
            this.CurrentSearchMode = AirSearchModes.AirAvailabilityMode;
            this.LoadButtons();
        }

        /// <summary>
        /// The passengers of the search.
        /// </summary>
        public PassengersSelectionViewModel PassengersSelectionViewModel { get; private set; }

        /// <summary>
        /// The legs of the search.
        /// </summary>
        public ObservableCollection<IAirLegModel> AirSearchParametersList
        {
            get { return this.airSearchParametersList; }
            internal set { this.airSearchParametersList = value; this.OnPropertyChanged("AirSearchParametersList"); }
        }

        /// <summary>
        /// Which columns of the legs grid show (the template's, as policies set them).
        /// </summary>
        public IColumnsVisibilityModel AirSearchColumnsVisibility
        {
            get { return this.airSearchColumnsVisibility; }
            set { this.airSearchColumnsVisibility = value; this.OnPropertyChanged("AirSearchColumnsVisibility"); }
        }

        /// <summary>
        /// Availability or low fare shopping.
        /// </summary>
        public AirSearchModes CurrentSearchMode
        {
            get { return this.currentSearchMode; }
            set { this.currentSearchMode = value; this.OnPropertyChanged("CurrentSearchMode"); }
        }

        /// <summary>
        /// The buttons the panel shows under the tab.
        /// </summary>
        public ObservableCollection<ISmartPanelButtonModel> CommandButtonsCollection { get; private set; }

        /// <summary>
        /// The height the panel gives the tab.
        /// </summary>
        public double ContainerHeight
        {
            get { return this.containerHeight; }
            internal set { this.containerHeight = value; this.OnPropertyChanged("ContainerHeight"); }
        }

        /// <summary>
        /// Opens the modifiers dialog of a leg.
        /// </summary>
        public RelayCommand DisplayAirModifiersCommand
        {
            get { return this.displayAirModifiersCommand ?? (this.displayAirModifiersCommand = new RelayCommand(this.DisplayAirModifiers)); }
        }

        /// <summary>
        /// Loads a template: its legs and passengers, or, when they are kept, only its fare and
        /// modifier choices onto the current legs.
        /// </summary>
        public void LoadData(ITemplateModel template, bool updateLegsAndPassengers)
        {
            this.AirSearchColumnsVisibility = template.AirSearchColumnsVisibility
                ?? PnrAssistContainer.Instance.Resolve<IColumnsVisibilityModel>(new NamedParameter("visibilityModality", ColumnsVisibilityModality.AirSearchVisibilityMode));
            this.airSearchAction = template.AirSearchAction;

            if (updateLegsAndPassengers)
            {
                this.AirSearchParametersList = template.AirSearchItinerary != null && template.AirSearchItinerary.Any()
                    ? new ObservableCollection<IAirLegModel>(template.AirSearchItinerary)
                    : new ObservableCollection<IAirLegModel> { Plugin.ResolveIAirLegModel() };
                this.PassengersSelectionViewModel.LoadPassengers(template.AirSearchPassengers);
            }
            else
            {
                this.UpdateAirModifiers(template);
            }
        }

        /// <summary>
        /// The entries of the search: in availability mode one per leg, in shopping mode one per
        /// search group (excluded legs left out).
        /// </summary>
        internal List<string> CreateSearchEntries()
        {
            List<IAirLegModel> legs = this.AirSearchParametersList.ToList();
            List<IBasePassengerModel> passengers = this.PassengersSelectionViewModel.PassengerParametersList.OfType<IBasePassengerModel>().ToList();

            // The policy's search action sets the time window of the legs searched at the
            // policy's time of day.
            List<IAirLegModel> policyLegs = legs.Where(l => PolicyTimeOfDay.Equals(l.SelectedTimeOfDayValue, StringComparison.OrdinalIgnoreCase)).ToList();
            if (this.airSearchAction != null && policyLegs.Any())
            {
                this.airSearchAction(policyLegs);
            }

            if (this.CurrentSearchMode == AirSearchModes.AirAvailabilityMode)
            {
                return legs.Select(l => this.CreateCryptic(CrypticEntryType.AirAvailability, new List<IAirLegModel> { l }, passengers)).ToList();
            }

            return legs.Where(l => l.SearchGroup != SearchGroup.SearchGroupExcluded)
                .GroupBy(l => l.SearchGroup)
                .Select(g => this.CreateCryptic(CrypticEntryType.LowFareShop, g.ToList(), passengers))
                .ToList();
        }

        private void LoadButtons()
        {
            this.CommandButtonsCollection = new ObservableCollection<ISmartPanelButtonModel>();

            ISmartPanelButtonModel buttonSearch = PnrAssistContainer.Instance.Resolve<ISmartPanelButtonModel>();
            buttonSearch.IsPrimary = true;
            buttonSearch.IsEnabled = true;
            buttonSearch.ButtonCaption = Resources.AIRSEARCH_BUTTON_SEARCH;
            buttonSearch.AutomationId = "SPP_AIRSEARCH_BUTTON_SEARCH";
            buttonSearch.ButtonCommand = new RelayCommand(this.ExecuteSearch);

            this.CommandButtonsCollection.Add(buttonSearch);
        }

        /// <summary>
        /// Sends the search once the tab's bindings pass the search rules; the button hands in
        /// the panel's tab control.
        /// </summary>
        private void ExecuteSearch(object parameter)
        {
            ITabItemModel tabItem = (parameter as TabControl)?.SelectedItem as ITabItemModel;
            UserControl tabView = tabItem?.TabItemControl as UserControl;

            // CommitEdit runs the search rules and only then writes the edited values back.
            if (tabView?.BindingGroup == null || !tabView.BindingGroup.CommitEdit())
            {
                return;
            }

            List<string> entries = this.CreateSearchEntries();
            if (this.CurrentSearchMode == AirSearchModes.AirAvailabilityMode)
            {
                CommonHelper.SendAirAvailabilityCrypticEntriesToTerminal(entries);
            }
            else if (entries.Any())
            {
                PanelCoreHelper.SendCrypticEntriesToTerminal(entries, false);
            }
        }

        private void UpdateAirModifiers(ITemplateModel template)
        {
            IAirLegModel templateAirLeg = template.AirSearchItinerary?.FirstOrDefault();
            if (templateAirLeg == null)
            {
                return;
            }

            foreach (IAirLegModel airLeg in this.AirSearchParametersList)
            {
                airLeg.FareType = templateAirLeg.FareType;
                airLeg.AccountCodes = new ObservableCollection<string>(templateAirLeg.AccountCodes);
                airLeg.PolicyAccountCodes = new List<string>(templateAirLeg.PolicyAccountCodes);
                airLeg.SelectedAccountCode = templateAirLeg.SelectedAccountCode;
            }

            templateAirLeg.AirAvailabilityModifiers.ApplyModifiersToLegs(this.AirSearchParametersList);
            templateAirLeg.AirPricingModifiers.ApplyModifiersToLegs(this.AirSearchParametersList);
        }

        private void DisplayAirModifiers(object leg)
        {
            IAirLegModel airLeg = leg as IAirLegModel;
            if (airLeg == null)
            {
                return;
            }

            ISmartDialogWindow window = (ISmartDialogWindow)UIHelper.Instance.SmartpointWindows.SingleOrDefault(m => m.SmartWindowID == NonLocalizableResources.AIRSEARCH_MODIFIERSWINDOW_ID);
            if (window == null)
            {
                window = UIHelper.Instance.CreateNewSmartDialogWindow(NonLocalizableResources.AIRSEARCH_MODIFIERSWINDOW_ID);
                window.Owner = (Window)UIHelper.Instance.CurrentSmartTerminalWindow;
                window.Content = new AirModifiersView { DataContext = new AirModifiersViewModel() };
                window.ResizeMode = ResizeMode.NoResize;
                window.SizeToContent = SizeToContent.WidthAndHeight;
            }

            bool shopping = this.CurrentSearchMode == AirSearchModes.AirShoppingMode;
            AirModifiersViewModel modifiers = (AirModifiersViewModel)((AirModifiersView)window.Content).DataContext;
            window.Title = shopping ? Resources.AIRMODIFIERS_HEADER_SHOPPING : Resources.AIRMODIFIERS_HEADER_AVAILABILITY;
            modifiers.LoadData(airLeg);

            bool? result = window.ShowDialog();
            if (result.HasValue && result.Value)
            {
                if (modifiers.ApplyToAllSegments)
                {
                    modifiers.CurrentAvailabilityModifiers.ApplyModifiersToLegs(this.AirSearchParametersList);
                    modifiers.CurrentPricingModifiers.ApplyModifiersToLegs(this.AirSearchParametersList);
                }
                else
                {
                    modifiers.CurrentAvailabilityModifiers.ApplyToGroup(this.AirSearchParametersList, airLeg.SearchGroup);
                    modifiers.CurrentPricingModifiers.ApplyToGroup(this.AirSearchParametersList, airLeg.SearchGroup);
                }
            }
        }

        private string CreateCryptic(CrypticEntryType entryType, IList<IAirLegModel> legs, IList<IBasePassengerModel> passengers)
        {
            return CommonHelper.IsApolloConnection()
                ? this.crypticFactory.CreateApolloEntriesService().CreateRequestedEntry(entryType, legs, passengers)
                : this.crypticFactory.CreateElsavanEntriesService().CreateRequestedEntry(entryType, legs, passengers);
        }
    }
}
