using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autofac;
using Fenvato.GallaDor.Container;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpanel.Core;
using Fenvato.Smartpanel.Core.Helpers;
using Fenvato.Smartpanel.Core.Interfaces;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpanel.Models;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpoint.Controls.Pnr;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Logging;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Properties;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.ViewModel;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Views;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Enterprise.Extensions;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch
{
    /// <summary>
    /// The Plugin class is the main class of the plugin it needs to inherit from HostPlugin in order to qualify as a valid plugin
    /// One class marked as with a SmartpointPlugin attribute is allowed per assembly 
    /// It also needs to be marked with the SmartpointPlugin attribute which contains the basic details of the plugin required at start up time by the assembly loader
    /// </summary>
    [SmartPointPluginAttribute(Id = "{CA6E1264-3536-4250-8C47-58F804695D90}",
    Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}",
    Developer = "Alex Sample",
    Company = "Fenvato",
    Description = "Fenvato Smartpoint Smartpanel core tab for Air Search",
    Version = "1.0",
    Build = "1")]
    public class Plugin : HostPlugin
    {
        #region Cosntants & Private Variables

        /// <summary>
        /// Static so the static command handlers and every plugin instance share one id; it is
        /// unset until the tab is first added, so tab lookups before then find nothing.
        /// </summary>
        private static string airSearchTabItemId;
        private ISmartpointCoreService smartpointCoreService;
        private AirSearchTabViewModel airSearchTabViewModel;
        private ITemplateManager templateManager;
        private ITemplateModel currentTemplate;
        #endregion

        #region Plugin Execution

        /// <summary>
        /// Plugin execution method. All plugins are created and Execute is called.
        /// Its a good practice to quickly do some stuff, subscribe to SP events and call back. 
        /// </summary>
        public override void Execute()
        {
            Tracing.LogInformation(NonLocalizableResources.PLUGIN_INITIALIZE);

            // Subscribe to the plugins loaded event to hook up the air search tab
            CoreHelper.Instance.OnPluginsLoaded += OnPluginsLoaded;
        }
        #endregion

        #region Plugin Commands

        /// <summary>
        /// Set by the tab's booking-file-displayed callback, so it is null until a booking file has
        /// been shown after the tab was added.
        /// </summary>
        internal static BookingFile CachedBookingFile { get; set; }

        /// <summary>
        /// Gets the template manager.
        /// </summary>
        /// <value>
        /// The template manager.
        /// </value>
        internal ITemplateManager TemplateManager
        {
            // Resolved lazily on first use. SetSelectedTemplate reads the field directly after
            // its first check has gone through this getter.
            get { return templateManager ?? (templateManager = PnrAssistContainer.Instance.Resolve<ITemplateManager>()); }
        }

        /// <summary>
        /// Resolves a new air leg model and resets its class of service when the cached booking file has air segments.
        /// </summary>
        /// <returns>The resolved air leg model.</returns>
        public static IAirLegModel ResolveIAirLegModel()
        {
            IAirLegModel airLeg = PnrAssistContainer.Instance.Resolve<IAirLegModel>();

            // The class of service is cleared only when the shown booking file already has air
            // segments; otherwise the container's default is kept.
            if (CachedBookingFile != null && CachedBookingFile.AirSegments.Any())
            {
                airLeg.SelectedClassServiceValue = default(ClassOfService);
            }

            return airLeg;
        }

        /// <summary>
        /// Gets the Smartpanel AirSearch Data
        /// </summary>
        /// <param name="pluginSender">The plugin sender</param>
        /// <param name="parameter">Contains request parameters</param>
        /// <returns>
        /// The current Smartpanel Air Search data in a dictionary
        /// </returns>
        [PluginInvokedMethod(Command = "SMARTPANELPLUS_AIRSEARCH_DATA")]
        public Dictionary<string, object> GetAirSearchData(IPlugin pluginSender, Dictionary<string, object> parameter)
        {
            AirSearchTabViewModel airSearchViewModel = null;

            // Get the tab item based on tabid
            Dictionary<string, object> output = CoreHelper.Instance.InvokePluginCommand("SMARTPANELPLUS_GET_TABITEM", new Dictionary<string, object>() { { "TabId", airSearchTabItemId } }, this);

            // Check whether the result is valid and tab is available.
            if (output != null && output.ContainsKey(NonLocalizableResources.TAB))
            {
                ITabItemModel tabItem = (ITabItemModel)output[NonLocalizableResources.TAB];

                // check tab item is valid or not
                if (tabItem != null)
                {
                    // Get the AirSearchItineraryTabItem viewModel from the current tab item control.
                    airSearchViewModel = ((AirSearchTabView)tabItem.TabItemControl).DataContext as AirSearchTabViewModel;
                }
            }

            // check viewmodel is valid or not and return the data as dictionary.
            if (airSearchViewModel == null)
            {
                // An empty dictionary, never null, means the tab or its view model is not
                // available, so callers can test for missing keys.
                return new Dictionary<string, object>();
            }

            return new Dictionary<string, object>
            {
                { "AirSearchPassengers", airSearchViewModel.PassengersSelectionViewModel.PassengerParametersList },
                { "AirSearchItinerary", airSearchViewModel.AirSearchParametersList },
                { "AirSearchColumnsVisibility", airSearchViewModel.AirSearchColumnsVisibility },
            };
        }

        /// <summary>
        /// Loads the passed "Template" entry into the open tab, replacing legs and passengers.
        /// Always returns null, whether or not anything was loaded.
        /// </summary>
        [PluginInvokedMethod(Command = "AIRSEARCH_LOAD_TEMPLATE")]
        public Dictionary<string, object> LoadTemplateData(IPlugin pluginSender, Dictionary<string, object> parameter)
        {
            // Get the tab item based on tabid
            Dictionary<string, object> output = CoreHelper.Instance.InvokePluginCommand("SMARTPANELPLUS_GET_TABITEM", new Dictionary<string, object>() { { "TabId", airSearchTabItemId } }, this);

            // Check whether the input templatemodel has data and the tab already available.
            if (parameter != null && parameter.ContainsKey("Template") && output != null && output.ContainsKey("Tab"))
            {
                ITabItemModel tabItem = (ITabItemModel)output["Tab"];

                // check tab item is valid or not
                if ((tabItem != null) && (tabItem.TabItemControl != null))
                {
                    // Get the AirSearchTabViewModel from the current tab item control. 
                    AirSearchTabViewModel airSearchVM = ((AirSearchTabView)tabItem.TabItemControl).DataContext as AirSearchTabViewModel;
                    ITemplateModel templateModel = (ITemplateModel)parameter["Template"];

                    if (airSearchVM == null)
                    {
                        return null;
                    }

                    airSearchVM.LoadData(templateModel, true);
                }
            }

            return null;
        }

        [PluginInvokedMethod(Command = "SMARTPANEL_AIRAVAIL_SEARCH")]
        public Dictionary<string, object> AirAvailabilitySearch(IPlugin pluginSender, Dictionary<string, object> parameter)
        {
            // check parameter has the entries value is valid or not
            if (parameter != null && parameter.ContainsKey("Entries"))
            {
                // The single entry is wrapped in a one-item list, so the checks that follow always
                // pass. A non-string value throws InvalidCastException.
                List<string> entries = new List<string>() { (string)parameter["Entries"] };
                if (entries != null && entries.Any())
                {
                    CommonHelper.SendAirAvailabilityCrypticEntriesToTerminal(entries);
                }
            }
            return null;
        }

        #endregion

        #region Event Handling Methods

        /// <summary>
        /// Happens when business file is displayed on UI.
        /// </summary>
        /// <param name="e"></param>
        private void OnBookingFileDisplayed(BookingFileDisplayedEventArgs e)
        {
            CachedBookingFile = e.BookingFile;
        }

        /// <summary>
        /// Handles the OnUserEmulated event of the CoreHelper control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CoreHelperEventArgs" /> instance containing the event data.</param>
        private void OnUserEmulated(object sender, CoreHelperEventArgs e)
        {
            // The first emulation creates the tab; later ones only refresh it in place, without
            // focusing it.
            if (airSearchTabViewModel == null)
            {
                if (smartpointCoreService.CurrentUIHelper.IsMultiWindowLayout)
                {
                    AddSmartpanelAirSearchTab();
                }
                else
                {
                    // CurrentDispatcher is the dispatcher of the thread raising the event, so this
                    // call runs synchronously on that same thread.
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(AddSmartpanelAirSearchTab);
                }
            }
            else
            {
                RefreshAirSearchTab(false);
            }
        }

        /// <summary>
        /// Gets invoked whenever smartpanel control is created for one tab.
        /// </summary>
        /// <param name="sender">The object which rises the event.</param>
        /// <param name="e">The Smartpoint core event args.</param>
        private void OnSmartpanelControlCreated(object sender, EventArgs e)
        {
            if (smartpointCoreService.CurrentUIHelper.IsMultiWindowLayout)
            {
                AddSmartpanelAirSearchTab();
            }
            else
            {
                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(AddSmartpanelAirSearchTab);
            }
        }

        /// <summary>
        /// Resolves the core service and subscribes to its events once the plugins are loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The instance containing the event sender.</param>
        private void OnPluginsLoaded(object sender, CoreHelperEventArgs e)
        {
            // A failure here is logged and swallowed. The tab is then never created, because its
            // creation events were not subscribed.
            try
            {
                this.smartpointCoreService = PnrAssistContainer.Instance.Resolve<ISmartpointCoreService>();
                this.smartpointCoreService.OnSmartpanelControlCreated += OnSmartpanelControlCreated;
                this.smartpointCoreService.OnUserEmulated += OnUserEmulated;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds AirSearch tab and injects viewmodel and view to tab
        /// </summary>
        private void AddSmartpanelAirSearchTab()
        {
            try
            {
                // The view model is reused if it already exists, so a second panel control gets a
                // new view bound to the same state.
                this.airSearchTabViewModel = this.airSearchTabViewModel ?? new AirSearchTabViewModel();
                
                ITemplateModel currentBookingFileTemplate = TemplateManager.GetCurrentBookingFileTemplate(currentTemplate, CachedBookingFile);
                // LoadData runs before the view is built, so the view binds to data that is
                // already filled in.
                this.airSearchTabViewModel.LoadData(currentBookingFileTemplate, true);
                // create new view item and assign the datacontext
                AirSearchTabView airSearchTabItem = new AirSearchTabView();
                airSearchTabItem.DataContext = this.airSearchTabViewModel;

                // initialize the tab item and added to smartpanel core dictionary
                ITabItemModel itineraryTabItem = PnrAssistContainer.Instance.Resolve<ITabItemModel>();
                itineraryTabItem.Header = Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Properties.Resources.AIRSEARCH_TAB_HEADER;
                itineraryTabItem.IsEnabled = true;
                itineraryTabItem.TabItemControl = airSearchTabItem;
                itineraryTabItem.ButtonsCollection = this.airSearchTabViewModel.CommandButtonsCollection;
                itineraryTabItem.IsVisible = Visibility.Visible;
                itineraryTabItem.RefreshAction = RefreshAction;
                itineraryTabItem.RefreshContainerHeightAction = UpdateContainerHeightAction;
                itineraryTabItem.OnBookingFileDisplayed = OnBookingFileDisplayed;
                itineraryTabItem.RefreshTabData = RefreshTabData;

                List<ITabItemModel> tabList = new List<ITabItemModel>() { itineraryTabItem };
                // The id is captured before the tab is registered; the later focus and lookup
                // calls find the tab by this value.
                airSearchTabItemId = tabList.First().TabItemId;
                Dictionary<string, object> input = new Dictionary<string, object>() { { "parameter", tabList } };
                // The core expects a list under the "parameter" key, even though only one tab is
                // added.
                smartpointCoreService.InvokePluginCommand("SMARTPANELPLUS_ADD_TABITEM", input);

                // Focus runs after registration so the new id can be resolved.
                ModifyAirSearchTab(ModifyTabAction.Focus);
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the panel simply goes without the tab; nothing is
                // rethrown.
                Tracing.LogError(ex, Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Properties.Resources.ERROR_IN_AIRSEARCH_TAB_CREATION);
            }
        }

        /// <summary>
        /// Refreshes the tab data.
        /// </summary>
        /// <param name="currentBookingFileTemplate">The current booking file template.</param>
        private void RefreshTabData(ITemplateModel currentBookingFileTemplate)
        {
            if (this.airSearchTabViewModel != null)
            {
                // A self-assignment, which has an effect only if the property setter does work
                // beyond storing the value.
                currentBookingFileTemplate.AirPricingPassengers = currentBookingFileTemplate.AirPricingPassengers;
                // Whether legs and passengers are reloaded depends on the
                // RefreshAlwaysAirSearchLegs user setting.
                this.UpdateSegmentsAndPassengers(currentBookingFileTemplate, Settings.Default.RefreshAlwaysAirSearchLegs);
            }
        }

        /// <summary>
        /// Method for Tab Refrehs is required 
        /// </summary>
        /// <param name="template"></param>
        private void RefreshAction(ITemplateModel template)
        {
            // A refresh before the tab exists is ignored.
            this.airSearchTabViewModel?.LoadData(template, true);
        }

        /// <summary>
        /// Update the tab height
        /// </summary>
        /// <param name="height">height</param>
        private void UpdateContainerHeightAction(double height)
        {
            // Unlike the other callbacks this one has no null check; it can only be called once
            // the tab exists, and by then the view model is set.
            this.airSearchTabViewModel.ContainerHeight = height;
        }

        /// <summary>
        /// Refreshes the air search content.
        /// </summary>
        /// <param name="focusAirSearchTab">If set to <c>true</c> then focus the <see cref="AirSearchTabView"/>.</param>
        private void RefreshAirSearchTab(bool focusAirSearchTab)
        {
            if (this.airSearchTabViewModel == null)
            {
                return;
            }

            // The selected template is set before the booking template is built, so the new
            // choice takes effect on this refresh.
            this.SetSelectedTemplate();

            ITemplateModel currentBookingFileTemplate = TemplateManager.GetCurrentBookingFileTemplate(currentTemplate, CachedBookingFile);
            currentBookingFileTemplate.AirPricingPassengers = currentBookingFileTemplate.AirPricingPassengers;

            this.UpdateSegmentsAndPassengers(currentBookingFileTemplate, Settings.Default.RefreshAlwaysAirSearchLegs);

            if (focusAirSearchTab)
            {
                this.ModifyAirSearchTab(ModifyTabAction.Focus);
            }
        }

        /// <summary>
        /// Modifies the air search tab.
        /// </summary>
        /// <param name="tabAction">The type of action to take.</param>
        private void ModifyAirSearchTab(ModifyTabAction tabAction)
        {
            Dictionary<string, object> input = new Dictionary<string, object>() 
            { 
                { "ModifyTabAction", tabAction }, 
                { "TabIds", new List<string>() { airSearchTabItemId } } 
            };

            this.smartpointCoreService.InvokePluginCommand("SMARTPANEL_MODIFY_TAB", input);
        }

        private void SetSelectedTemplate()
        {
            // A template loaded from policy takes priority over the named choose-template entry.
            if (this.TemplateManager.Templates.Any(x => x.Value.LoadedFromPolicy))
            {
                this.currentTemplate = this.templateManager.Templates.First(x => x.Value.LoadedFromPolicy).Value;
            }
            else
            {
                var templateItem = this.templateManager.Templates.FirstOrDefault(x => x.Key == Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Properties.Resources.CHOOSE_TEMPLATE_LIST_ITEM);

                // FirstOrDefault on a dictionary returns a default pair when nothing matches.
                // Comparing against that pair leaves currentTemplate unchanged when no entry is
                // found.
                if (!templateItem.Equals(default(KeyValuePair<string, ITemplateModel>)))
                {
                    this.currentTemplate = templateItem.Value;
                }
            }

            CoreHelper.Instance.InvokePluginCommand("SMARTPANELPLUS_REFRESH");
        }

        private void UpdateSegmentsAndPassengers(ITemplateModel currentBookingFileTemplate, bool updateLegsAndPassengers)
        {
            // The view model works on a deep copy, so edits in the tab do not change the booking
            // file template.
            var templateToUpdate = currentBookingFileTemplate.DeepCopy<ITemplateModel>();

            // AirSearchAction is copied across explicitly after the deep copy.
            templateToUpdate.AirSearchAction = currentBookingFileTemplate.AirSearchAction;

            // Locations are copied from the source template onto the clone.
            CommonHelper.SetLocationsToClonedBookingFile(currentBookingFileTemplate, templateToUpdate);

            this.airSearchTabViewModel.LoadData(templateToUpdate, updateLegsAndPassengers);
        }
        #endregion
    }
}
