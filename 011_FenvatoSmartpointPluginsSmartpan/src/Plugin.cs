/*
 * Adds an Air Pricing tab to the Smartpanel host and keeps it in step with the booking on screen.
 * Execute only subscribes to the host's plugins-loaded event. That handler sets up the container
 * and listens for control-created and user-emulated events, and each of these builds the tab and
 * sends it to the host as a plugin command. The tab carries callbacks that the host calls later:
 * OnBookingFileDisplayed stores the booking file in a static cache, and the refresh callbacks
 * reload the view model from a template. Show, hide and focus requests reach the host through
 * SMARTPANEL_MODIFY_TAB, addressed by the tab id stored when the tab was built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Autofac;

using Fenvato.Smartpanel.Core;
using Fenvato.Smartpanel.Core.Helpers;
using Fenvato.Smartpanel.Core.Interfaces;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Pnr;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Logging;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.Properties;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.ViewModels;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.Views;
using Fenvato.GallaDor.Container;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;
using Tracing = Fenvato.Smartpoint.Helpers.Tracing;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing
{
    [SmartPointPlugin(Id = "{DFF178C0-F229-4878-9ACD-DF863280CA2F}",
        Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}", Developer = "Alex Morgan",
        Company = "Fenvato",
        Description = "Fenvato Smartpoint Smartpanel Plus tab for Air Pricing.", Version = "1.0", Build = "1")]
    public class Plugin : HostPlugin
    {
        /// <summary>
        /// Id of the tab last sent to the host, set in AddSmartpanelAirPriceTab; it stays null
        /// until a tab is built, so ModifyAirPriceTab would send a null id before then.
        /// </summary>
        private static string _airPriceTabItemId;
        private ISmartpointCoreService _smartpointCoreService;
        private AirPricingTabViewModel _airPricingTabViewModel;
        private ITemplateManager _templateManager;
        private ITemplateModel _currentTemplate;

        /// <summary>
        /// Null until the host first reports a displayed booking file; tab enablement, template
        /// lookup and show/hide decisions all read it.
        /// </summary>
        internal static BookingFile CachedBookingFile { get; set; }

        /// <summary>
        /// Resolved from the container on first access; SetSelectedTemplate reads _templateManager
        /// directly only after this property has filled it.
        /// </summary>
        internal ITemplateManager TemplateManager =>
            _templateManager ?? (_templateManager = PnrAssistContainer.Instance.Resolve<ITemplateManager>());

        /// <summary>
        ///   This function should perform startup activities to load and initialize resources.
        /// </summary>
        public override void Execute()
        {
            Tracing.LogInformation(NonLocalizableResources.PLUGIN_INITIALIZE);
            // All real setup waits for the loaded event, so nothing is resolved from the container
            // during Execute itself.
            CoreHelper.Instance.OnPluginsLoaded += Plugin_OnLoaded;
        }

        private void Plugin_OnLoaded(object sender, CoreHelperEventArgs e)
        {
            try
            {
                // Initialize only when no other code has done so, so the container is not set up
                // twice.
                if (!PnrAssistContainer.IsInitialized)
                    PnrAssistContainer.Initialize();

                _smartpointCoreService = PnrAssistContainer.Instance.Resolve<ISmartpointCoreService>();
                _smartpointCoreService.OnSmartpanelControlCreated += OnSmartpanelControlCreated;
                _smartpointCoreService.OnUserEmulated += _smartpointCoreService_OnUserEmulated;
            }
            catch (Exception ex)
            {
                // A failure here leaves no event handlers attached, so the tab is never built.
                Logger.LogException(ex);
            }
        }

        private void OnBookingFileDisplayed(BookingFileDisplayedEventArgs e)
        {
            CachedBookingFile = e.BookingFile;
        }

        private void _smartpointCoreService_OnUserEmulated(object sender, CoreHelperEventArgs e)
        {
            // The guard builds the tab only once for emulation; OnSmartpanelControlCreated has no
            // such check and builds a new tab on every event.
            if (_airPricingTabViewModel == null)
            {
                if (_smartpointCoreService.CurrentUIHelper.IsMultiWindowLayout)
                {
                    AddSmartpanelAirPriceTab();
                }
                else
                {
                    // Single-window layout sends the build through the current thread's
                    // dispatcher; multi-window layout calls it directly.
                    Dispatcher.CurrentDispatcher.Invoke(AddSmartpanelAirPriceTab);
                }
            }
        }

        private void OnSmartpanelControlCreated(object sender, EventArgs e)
        {
            if (_smartpointCoreService.CurrentUIHelper.IsMultiWindowLayout)
            {
                AddSmartpanelAirPriceTab();
            }
            else
            {
                Dispatcher.CurrentDispatcher.Invoke(AddSmartpanelAirPriceTab);
            }
        }

        private void AddSmartpanelAirPriceTab()
        {
            try
            {
                // The view model is kept across rebuilds, while the view and tab model are created
                // fresh each time.
                _airPricingTabViewModel = _airPricingTabViewModel ?? new AirPricingTabViewModel();

                AirPricingTabView airPricingTabView =
                    new AirPricingTabView {DataContext = _airPricingTabViewModel};

                ITabItemModel tabItemAirPrice = PnrAssistContainer.Instance.Resolve<ITabItemModel>();
                tabItemAirPrice.Header = Resources.AIRPRICING_TAB_HEADER;
                // Enabled only when a cached booking file has at least one air segment, so a tab
                // built before any booking is shown starts disabled.
                tabItemAirPrice.IsEnabled = CachedBookingFile != null && CachedBookingFile.AirSegments.Any();
                tabItemAirPrice.TabItemControl = airPricingTabView;
                tabItemAirPrice.ButtonsCollection = _airPricingTabViewModel.CommandButtonsCollection;
                tabItemAirPrice.IsVisible = Visibility.Visible;
                // These delegates are how the host later pushes refreshes, height changes and
                // displayed booking files back into this plugin.
                tabItemAirPrice.RefreshAction = RefreshAction;
                tabItemAirPrice.RefreshContainerHeightAction = RefreshContainerHeightAction;
                tabItemAirPrice.OnBookingFileDisplayed = OnBookingFileDisplayed;
                tabItemAirPrice.RefreshTabData = RefreshTabData;

                // _currentTemplate is null unless SetSelectedTemplate has run, so the template
                // manager decides from the cached booking file alone in that case.
                ITemplateModel tempModel = TemplateManager.GetCurrentBookingFileTemplate(_currentTemplate, CachedBookingFile);
                _airPricingTabViewModel.LoadData(tempModel, true);

                List<ITabItemModel> tabsList = new List<ITabItemModel>{tabItemAirPrice};
                // The id is saved before the tab is sent, so later modify commands can address
                // this tab.
                _airPriceTabItemId = tabsList.First().TabItemId;

                // The host command expects the list of new tabs under the "parameter" key.
                Dictionary<string, object> transfer = new Dictionary<string, object>
                {
                    {"parameter", tabsList}
                };

                // Invoke Host command to Add new tab item
                _smartpointCoreService.InvokePluginCommand("SMARTPANELPLUS_ADD_TABITEM", transfer, (HostPlugin)null);
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, Resources.ERROR_AIRPRICING_CREATING_TAB);
            }
        }

        private void RefreshTabData(ITemplateModel currentBookingFileTemplate)
        {
            if (_airPricingTabViewModel != null)
            {
                List<IPassengerPricingModel> passengersPricing = currentBookingFileTemplate.AirPricingPassengers;
                currentBookingFileTemplate.AirPricingPassengers = passengersPricing;

                UpdateSegmentsAndPassengers(currentBookingFileTemplate);

                // Visibility changes only when the cached file has a segment list: shown with one
                // or more segments, hidden with none, left alone otherwise.
                if (CachedBookingFile?.AirSegments != null)
                {
                    ModifyAirPriceTab(CachedBookingFile.AirSegments.Any() ? ModifyTabAction.Show : ModifyTabAction.Hide);
                    return;
                }
            }
        }

        private void RefreshContainerHeightAction(double height)
        {
            // Passes the container height reported by the host on to the view model.
            _airPricingTabViewModel.ContainerHeight = height;
        }

        private void RefreshAction(ITemplateModel template)
        {
            if (_airPricingTabViewModel != null)
                _airPricingTabViewModel.LoadData(template, true);
        }

        /// <summary>
        /// Refresh Air Pricing tab
        /// </summary>
        /// <param name="refreshPricingTab">Update the pricing legs and passengers</param>
        /// <param name="focusPricingTab">Focus Air Pricing tab</param>
        private void RefreshAirPricingTab(bool refreshPricingTab, bool focusPricingTab)
        {
            // Does nothing until a tab has been built.
            if (_airPricingTabViewModel == null)
                return;

            // Set selected template and refresh Air Pricing tab. This runs before the template is
            // fetched, so the new choice takes effect on this refresh.
            SetSelectedTemplate();

            // The lookup uses _currentTemplate as just set by SetSelectedTemplate.
            ITemplateModel currentBookingFileTemplate = TemplateManager.GetCurrentBookingFileTemplate(_currentTemplate, CachedBookingFile);

            List<IPassengerPricingModel> passengersPricing = currentBookingFileTemplate.AirPricingPassengers;
            currentBookingFileTemplate.AirPricingPassengers = passengersPricing;

            // Update the segments and passengers
            UpdateSegmentsAndPassengers(currentBookingFileTemplate, refreshPricingTab);

            // Without a cached booking file the tab's visibility is left as it was.
            if (CachedBookingFile != null)
            {
                // Show/Hide the air pricing tab based on air segments data.
                ModifyAirPriceTab(CachedBookingFile.AirSegments.Any() ? ModifyTabAction.Show : ModifyTabAction.Hide);
            }

            // Focus to the Air Pricing tab
            if (focusPricingTab)
            {
                ModifyAirPriceTab(ModifyTabAction.Focus);
                // Pending UI messages are processed straight after the focus request is sent.
                CoreHelper.Instance.DoEvents();
            }
        }

        /// <summary>
        /// Set selected template.
        /// </summary>
        private void SetSelectedTemplate()
        {
            // A template loaded from policy wins; otherwise the entry keyed by
            // CHOOSE_TEMPLATE_LIST_ITEM is used; if neither exists, _currentTemplate keeps its old
            // value.
            KeyValuePair<string, ITemplateModel> selectedTemplate;

            // Get the mixed air airpricing template
            if (TemplateManager.Templates.Any(x => x.Value.LoadedFromPolicy))
            {
                selectedTemplate = _templateManager.Templates.First(x => x.Value.LoadedFromPolicy);

                _currentTemplate = selectedTemplate.Value;
            }
            else
            {
                KeyValuePair<string, ITemplateModel> defaultTemplate =
                    _templateManager.Templates.FirstOrDefault(x =>
                        x.Key == Resources.CHOOSE_TEMPLATE_LIST_ITEM);

                // A failed FirstOrDefault returns a pair with null key and value, and this
                // comparison is how a missing entry is detected.
                if (!defaultTemplate.Equals(default(KeyValuePair<string, ITemplateModel>)))
                    _currentTemplate = defaultTemplate.Value;

            }

            //Post a refresh command to the smartpanel
            CoreHelper.Instance.InvokePluginCommand("SMARTPANELPLUS_REFRESH", (Dictionary<string, object>)null, (IPlugin)null);
        }

        /// <summary>
        /// Updates the tab with segments and passengers
        /// </summary>
        /// <param name="currentBookingFileTemplate">Current booking file template.</param>
        private void UpdateSegmentsAndPassengers(ITemplateModel currentBookingFileTemplate,bool updatePricingLegsAndPassengers =true)
        {
            // The view model is loaded with the copy returned by DeepCopy, after the locations of
            // the original have been carried into it.
            ITemplateModel currentBookingFileTemplateCopy = currentBookingFileTemplate.DeepCopy<ITemplateModel>();
            CommonHelper.SetLocationsToClonedBookingFile(currentBookingFileTemplate, currentBookingFileTemplateCopy);
            _airPricingTabViewModel.LoadData(currentBookingFileTemplateCopy, updatePricingLegsAndPassengers);
        }

        /// <summary>
        /// Modify the Air Pricing tab
        /// </summary>
        /// <param name="tabAction">Modify tab action</param>
        private void ModifyAirPriceTab(ModifyTabAction tabAction)
        {
            // The host reads the action and a list of tab ids; here the list always holds only
            // this plugin's stored tab id.
            Dictionary<string, object> transfer = new Dictionary<string, object>
            {
                {"ModifyTabAction", tabAction},
                {"TabIds", new List<string> {_airPriceTabItemId}}
            };

            _smartpointCoreService.InvokePluginCommand("SMARTPANEL_MODIFY_TAB", transfer, (HostPlugin)null);
        }
    }
}
