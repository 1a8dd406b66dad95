/*
 * Hosts a rail search tab inside the host application's side panel and keeps it in step with the
 * session. It registers host event handlers, builds the tab and its view model, and updates the
 * tab's visibility, carriers, passengers and policy rail cards when users sign in, emulate or sign
 * off, the work area changes, or a booking file is displayed. Two plugin commands let other
 * plugins open an itinerary for modification and read the current search operation. Two terminal
 * entries are intercepted: one prints a summary of pending modify operations and the other resets
 * the station cache. The view model and tab id sit in static fields that every handler reads, and
 * the tab must be added before any visibility change or focus request can reach it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Autofac;
using Fenvato.Smartpanel.Interfaces;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Pnr;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Logging;
using Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Properties;
using Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Services;
using Fenvato.Smartpoint.Plugins.Smartpanel.Rail.ViewModel;
using Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Views;
using Fenvato.GallaDor.Container;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData.ContentBroker.Helpers;
using Fenvato.TravelData.ContentBroker.Models;
using ModifyAction = Fenvato.TravelData.ShoppingBroker.Models.ModifyAction;
using ModifyOperationDetailModel = Fenvato.TravelData.ShoppingBroker.Models.ModifyOperationDetailModel;
using Fenvato.TravelData.Factory;
using Fenvato.Smartpanel.Enumerations;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail
{
    [SmartPointPlugin(Id = "{7EC53237-F26D-4E79-9254-F9164B551A3D}", Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}", Developer = "Jane Doe, John Roe", Company = "Fenvato", Description = "Fenvato Smartpoint Smartpanel Plus tab for Rail.", Version = "1.0", Build = "1")]
    public class Plugin : HostPlugin
    {
        /// <summary>
        /// Shared by every handler and both plugin commands. It is replaced each time the tab is
        /// rebuilt, and stays null when rail content was not authorized at creation time.
        /// </summary>
        private static RailSearchTabViewModel currentRailSearchTabViewModel;
        /// <summary>
        /// Id of the registered tab, captured when the tab is added. Until then it is empty, which
        /// makes visibility changes do nothing.
        /// </summary>
        private static string railTabItemId;
        /// <summary>
        /// Cached result of the policy-and-rail authorization check. Each RefreshRailTab overload
        /// refreshes it and GetCardsFromPolicy reads it, so a refresh must come first.
        /// </summary>
        private bool isPolicyActivated;
        /// <summary>
        /// Resolved in the ready handler and reused when the panel control is recreated.
        /// </summary>
        private ISmartpointCoreService smartpointCoreService;

        public override void Execute()
        {
            // Handlers are attached only when the default license key check returns false;
            // otherwise the plugin wires nothing and stays inert.
            if (!AuthorizationHelper.Instance.VerifyDefaultLicenseKey())
            {
                CoreHelper.Instance.OnSmartpointReady += OnSmartpointReady;
                CoreHelper.Instance.TerminalCommunication.OnTerminalResponse += OnTerminalResponse;
                CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += this.OnTerminalPreSend;
                CoreHelper.Instance.OnWorkareaChanged += OnWorkareaChanged;
                CoreHelper.Instance.OnUserEmulated += OnUserEmulated;
                CoreHelper.Instance.OnUserSignedOff += OnUserSignedOff;
            }
        }

        /// <summary>
        /// Order matters here. The tab is created collapsed, the refresh then shows or hides it and
        /// sets the policy flag, and only after that does the policy card lookup see the current
        /// flag.
        /// </summary>
        private void LoadSmartpanelRailTabData()
        {
            AddSmartpanelRailTab();
            RefreshRailTab();
            GetCardsFromPolicy(PnrHelper.Instance.RetrieveCurrentBookingFileInfo());
            RailStationModelService.Instance.LoadRailStationsCache();
        }

        [PluginInvokedMethod(Command = "SMARTPANELPLUS_RAIL_MODIFYITINERARY")]
        public Dictionary<string, object> ModifyItinerary(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            // Without rail authorization the call does nothing and still returns an empty result.
            if (TenantHelper.Instance.IsNonHostContentRailAuthorized())
            {
                // A missing key throws ArgumentException, while a present but blank reference is
                // silently ignored.
                if (!parameters.ContainsKey("BOOKINGREFERENCE"))
                {
                    throw new ArgumentException("BOOKINGREFERENCE key not found in parameters dictionary.", nameof(parameters));
                }
                string bookingReference = parameters["BOOKINGREFERENCE"].ToString();

                if (!string.IsNullOrWhiteSpace(bookingReference))
                {
                    // The tab is focused first so the itinerary loads into the visible tab.
                    SelectRailTab();
                    currentRailSearchTabViewModel.LoadItinerary(bookingReference);
                }
            }

            return new Dictionary<string, object>();
        }

        [PluginInvokedMethod(Command = "SMARTPANELPLUS_RAIL_GETLASTSEARCHDETAILS")]
        public Dictionary<string, object> GetLastSearchDetails(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            // The result stays empty when rail is not authorized, so callers must cope with a
            // missing SEARCHDETAILS key.
            var result = new Dictionary<string, object>();
            if (TenantHelper.Instance.IsNonHostContentRailAuthorized())
            {
                RailSearchModes currentSearchType = currentRailSearchTabViewModel.CurrentSearchMode;
                OperationModel operation = CreateOperation(currentSearchType);

                if (operation.Type == OperationType.Modify)
                {
                    // Any exception from removing the earlier flag is swallowed so the new flag is
                    // still stored.
                    try
                    {
                        CoreHelper.Instance.RemoveGeneralStorageFor(NonLocalizableResources.ISMODIFYSHOP);
                    }
                    catch (Exception) { }

                    // The flag is written only for modify operations and is not cleared here for
                    // other modes.
                    CoreHelper.Instance.StoreValueInGeneralStorage(NonLocalizableResources.ISMODIFYSHOP, true);
                }

                result.Add("SEARCHDETAILS", operation);
            }

            return result;
        }

        #region Private Methods
        private void AddSmartpanelRailTab()
        {
            try
            {
                // When rail is unauthorized nothing is created, leaving the view model null and
                // the tab id unset.
                if (TenantHelper.Instance.IsNonHostContentRailAuthorized())
                {
                    currentRailSearchTabViewModel = new RailSearchTabViewModel();
                    RailSearchTabView railSearchtab = new RailSearchTabView
                    {
                        DataContext = currentRailSearchTabViewModel
                    };
                    // The tab model comes from the container, and its properties wire the view,
                    // buttons, refresh callbacks and booking file callback to the new view model.
                    ITabItemModel tabItemRail = PnrAssistContainer.Instance.Resolve<ITabItemModel>();
                    tabItemRail.Header = Resources.RAIL_HEADER_LABEL;
                    tabItemRail.IsEnabled = true;
                    tabItemRail.TabItemControl = railSearchtab;
                    tabItemRail.ButtonsCollection = currentRailSearchTabViewModel.CommandButtonsCollection;
                    // The tab is created collapsed, and RefreshRailTabVisibility later decides
                    // whether to show it.
                    tabItemRail.IsVisible = System.Windows.Visibility.Collapsed;
                    // The host calls this back when a booking file is displayed, which routes into
                    // OnBookingFileDisplayed.
                    tabItemRail.OnBookingFileDisplayed = OnBookingFileDisplayed;
                    tabItemRail.RefreshAction = currentRailSearchTabViewModel.ExecuteRefresh;
                    tabItemRail.RefreshTabData = currentRailSearchTabViewModel.ExecuteRefresh;
                    List<ITabItemModel> tabList = new List<ITabItemModel> { tabItemRail };
                    // The id is read before the add command so that later modify-tab commands can
                    // address this tab.
                    railTabItemId = tabList.First().TabItemId;
                    Dictionary<string, object> parameters = new Dictionary<string, object> { { "parameter", tabList } };
                    // The host receives the tab as a one-element list under the "parameter" key.
                    CoreHelper.Instance.InvokePluginCommand("SMARTPANELPLUS_ADD_TABITEM", parameters, null);
                }
            }
            catch (Exception ex)
            {
                // Creation failures are logged and swallowed, so the plugin keeps running without
                // a rail tab.
                Tracing.LogError(ex, Resources.ERROR_RAIL_CREATING_TAB);
            }
        }

        private void RefreshRailTabVisibility()
        {
            // Authorization alone decides between Show and Hide.
            ModifyTabAction action = TenantHelper.Instance.IsNonHostContentRailAuthorized() ? ModifyTabAction.Show : ModifyTabAction.Hide;
            RefreshRailTabVisibility(action);
        }

        private void RefreshRailTabVisibility(ModifyTabAction modifyTabAction)
        {
            // Skipped when no tab was ever added, because the modify command needs a tab id.
            if (!string.IsNullOrEmpty(railTabItemId))
            {
                Dictionary<string, object> parameters = new Dictionary<string, object> { { "ModifyTabAction", modifyTabAction }, { "TabIds", new List<string> { railTabItemId } } };
                CoreHelper.Instance.InvokePluginCommand("SMARTPANEL_MODIFY_TAB", parameters, null);
            }
        }

        private void SelectRailTab()
        {
            // Uses the same modify-tab command as the visibility changes, with the Focus action
            // instead.
            Dictionary<string, object> parameters = new Dictionary<string, object> { { "ModifyTabAction", ModifyTabAction.Focus }, { "TabIds", new List<string> { railTabItemId } } };
            CoreHelper.Instance.InvokePluginCommand("SMARTPANEL_MODIFY_TAB", parameters, null);
        }

        private void RefreshCarriers()
        {
            if (currentRailSearchTabViewModel != null)
            {
                // Each search entry rebuilds its carrier list and falls back to the first carrier,
                // discarding any earlier selection.
                foreach (var item in currentRailSearchTabViewModel.RailSearchParametersList)
                {
                    item.SetCarriersLists();
                    item.SelectedRailCarrier = item.RailCarriersList.First();
                }
            }
        }

        /// <summary>
        /// Reloads the carriers, keeping the selected carrier when it is still available
        /// </summary>
        /// <param name="bookingfile">The analyzed booking file</param>
        private void RefreshCarriers(TravelData.BookingFile bookingfile)
        {
            if (currentRailSearchTabViewModel != null)
            {
                foreach (var item in currentRailSearchTabViewModel.RailSearchParametersList)
                {
                    item.SetCarriersLists();
                    // The selection survives when any carrier detail's description matches it
                    // ignoring case, so "abc" is kept if a detail reads "ABC". Otherwise the first
                    // carrier is chosen.
                    if (!item.CarrierDataDetails.Any(cd => cd.Description.Equals(item.SelectedRailCarrier, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        item.SelectedRailCarrier = item.RailCarriersList.First();
                    }
                }
            }
        }

        /// <summary>
        /// Refresh rail tab.
        /// </summary>
        private void RefreshRailTab()
        {
            // Visibility is updated before the carrier refresh, so an unauthorized tab is hidden
            // while its carriers are left untouched.
            RefreshRailTabVisibility();
            isPolicyActivated = IsNonHostContentRailAndPolicyAuthorized();

            if (TenantHelper.Instance.IsNonHostContentRailAuthorized())
            {
                RefreshCarriers();
            }
        }

        /// <summary>
        /// Refresh rail tab for a booking file
        /// </summary>
        /// <param name="bookingFile">The booking file which user event is launching the refresh process</param>
        private void RefreshRailTab(TravelData.BookingFile bookingFile)
        {
            // Same sequence as the parameterless overload, except that carrier selections are kept
            // where still valid.
            RefreshRailTabVisibility();
            isPolicyActivated = IsNonHostContentRailAndPolicyAuthorized();

            if (TenantHelper.Instance.IsNonHostContentRailAuthorized())
            {
                RefreshCarriers(bookingFile);
            }
        }

        /// <summary>
        /// Writes a header and then one line per operation with the given action. When no operation
        /// matches, nothing is written, not even the header.
        /// </summary>
        private void CreateOperationSection(ModifyAction modifyAction, List<ModifyOperationDetailModel> modifyOperations, string sectionHeader, StringBuilder terminalMessage)
        {
            if (modifyOperations.Any(m => m.Action == modifyAction))
            {
                terminalMessage.AppendLine(sectionHeader);
                foreach (var currentOperation in modifyOperations.Where(m => m.Action == modifyAction))
                {
                    // Dates use invariant-culture ddMMM and HHmm formats, and the whole line is
                    // then upper-cased, so a blank current origin with new origin "xyz" prints as
                    // "ORIGIN: XYZ".
                    string sectionLineFormat = "- {0} {1} ORIGIN: {2} DESTINATION: {3} DIRECTION {4}";
                    // Each part prefers the current value and falls back to the new one. Date and
                    // time fall back when the current departure is default(DateTime), and origin
                    // and destination each fall back independently when null or whitespace.
                    var currentOperationMessage =
                        string.Format(sectionLineFormat,
                            currentOperation.CurrentDepartureDateTime != default(DateTime) ? currentOperation.CurrentDepartureDateTime.ToString("ddMMM", System.Globalization.CultureInfo.InvariantCulture) : currentOperation.NewDepartureDateTime.ToString("ddMMM", System.Globalization.CultureInfo.InvariantCulture),
                            currentOperation.CurrentDepartureDateTime != default(DateTime) ? currentOperation.CurrentDepartureDateTime.ToString("HHmm", System.Globalization.CultureInfo.InvariantCulture) : currentOperation.NewDepartureDateTime.ToString("HHmm", System.Globalization.CultureInfo.InvariantCulture),
                            !string.IsNullOrWhiteSpace(currentOperation.CurrentOrigin) ? currentOperation.CurrentOrigin : currentOperation.NewOrigin,
                            !string.IsNullOrWhiteSpace(currentOperation.CurrentDestination) ? currentOperation.CurrentDestination : currentOperation.NewDestination,
                            currentOperation.SegmentDirection).ToUpperInvariant();
                    terminalMessage.AppendLine(currentOperationMessage);
                }
            }
        }

        #region Obtain Search Operation
        private OperationModel CreateOperation(RailSearchModes currentSearchType)
        {
            OperationModel operationModel;
            // Only the modify mode carries the booking reference and pending operations; every
            // other mode returns a bare OperationModel.
            if (currentSearchType == RailSearchModes.RailModifyMode)
            {
                operationModel = new ModifyOperationModel()
                {
                    BookingReference = currentRailSearchTabViewModel.CurrentBookingReference,
                    OperationDetails = currentRailSearchTabViewModel.ModifyOperations
                };
            }
            else
            {
                operationModel = new OperationModel();
            }

            return operationModel;
        }
        #endregion

        private void GetCardsFromPolicy(TravelData.BookingFile currentBookingFile)
        {
            // Does nothing until a RefreshRailTab overload has set the flag for the current user.
            if (isPolicyActivated)
            {
                // The shopping token is refreshed on the calling thread before the policy lookup
                // starts.
                ShoppingHelper.RefreshTokenInfo(UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory, false);
                // The policy lookup runs on a background task that is not awaited, so this method
                // returns before the cards arrive.
                Task.Factory.StartNew(() => currentRailSearchTabViewModel.ExecuteRailCardPolicies(currentBookingFile));
            }
        }

        /// <summary>
        /// Check if non hosted content rail is authorized and if policy is authorized
        /// </summary>
        /// <returns>True or false</returns>
        private bool IsNonHostContentRailAndPolicyAuthorized()
        {
            // Both tenant checks must pass; policy authorization on its own does not activate the
            // card lookup.
            return TenantHelper.Instance.IsPolicyAuthorized() && TenantHelper.Instance.IsNonHostContentRailAuthorized();
        }

        #region Smartpoint Events
        /// <summary>
        /// Smartpoint sends this event when main dispatcher has finished starting
        /// at this point, we are ready to configure all our plugin
        /// </summary>
        /// <param name="sender">The source of this event.</param>
        /// <param name="e">CoreHelper event.</param>
        private void OnSmartpointReady(object sender, EventArgs e)
        {
            try
            {
                smartpointCoreService = PnrAssistContainer.Instance.Resolve<ISmartpointCoreService>();
                // In a multi-window layout the tab data loads at once. Otherwise loading is queued
                // at background priority on the current dispatcher, so it runs after pending
                // higher-priority work.
                if (smartpointCoreService.CurrentUIHelper.IsMultiWindowLayout)
                {
                    LoadSmartpanelRailTabData();
                }
                else
                {
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                    {
                        LoadSmartpanelRailTabData();
                    }
                     ));
                }

                // Subscribing after the first load means each later panel control creation
                // rebuilds the tab with a fresh view model.
                smartpointCoreService.OnSmartpanelControlCreated += OnSmartpanelControlCreated;
            }
            catch (Exception ex)
            {
                // Any failure during startup is logged and the plugin continues without the tab.
                Logger.LogException(ex);
            }
        }

        private void OnSmartpanelControlCreated(object sender, EventArgs e)
        {
            // Makes the same immediate-or-deferred choice as the startup handler.
            if (smartpointCoreService.CurrentUIHelper.IsMultiWindowLayout)
            {
                LoadSmartpanelRailTabData();
            }
            else
            {
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    LoadSmartpanelRailTabData();
                }
                 ));
            }
        }

        private void OnTerminalPreSend(object sender, TerminalEventArgs e)
        {
            // The match against the entry text is exact and case-sensitive.
            if (e.TerminalEntry.Equals("#RAIL-DG-GETMODIFYSUMMARY"))
            {
                // The entry is marked handled and blanked, and the reply is shown locally in the
                // terminal.
                e.Handled = true;
                e.TerminalEntry = string.Empty;

                StringBuilder terminalMessage = new StringBuilder();

                if (currentRailSearchTabViewModel != null)
                {
                    var modifyOperations = currentRailSearchTabViewModel.ModifyOperations;
                    if (modifyOperations.Any())
                    {
                        // Sections are written in the order added, replaced, cancelled, not
                        // modified, and each is omitted when empty.
                        CreateOperationSection(ModifyAction.Add, modifyOperations, "SEGMENTS ADDED", terminalMessage);
                        CreateOperationSection(ModifyAction.Replace, modifyOperations, "SEGMENTS REPLACED", terminalMessage);
                        CreateOperationSection(ModifyAction.Cancel, modifyOperations, "SEGMENTS CANCELLED", terminalMessage);
                        CreateOperationSection(ModifyAction.None, modifyOperations, "SEGMENTS NOT MODIFIED", terminalMessage);
                    }
                    else
                    {
                        // This message separates an existing tab with no pending changes from a
                        // missing tab.
                        terminalMessage.Append("NO MODIFY OPERATIONS FOUND");
                    }
                }
                else
                {
                    terminalMessage.Append("RAIL TAB NOT AVAILABLE IN SMARTPANEL PLUS");
                }

                UIHelper.Instance.ShowMessageInTerminal(terminalMessage.ToString(), UIHelper.Instance.CurrentTEControl, true);
            }
            else if (e.TerminalEntry.Equals("#RRSC"))
            {
                e.Handled = true;
                e.TerminalEntry = string.Empty;
                // The reply reports whether the cache reset succeeded.
                string terminalMessage = RailStationModelService.Instance.ResetRailStationsCache() ? Resources.RAILSTATIONSCACHE_REFRESHED : Resources.RAILSTATIONSCACHE_ERROR;
                UIHelper.Instance.ShowMessageInTerminal(terminalMessage, UIHelper.Instance.CurrentTEControl, true);
            }
        }

        private void OnTerminalResponse(object sender, TerminalEventArgs e)
        {
            // Passengers are refreshed only for an "I" entry, in any case, and only when the tab
            // exists and rail is authorized.
            if (TenantHelper.Instance.IsNonHostContentRailAuthorized() && e.TerminalEntry.Equals("I", StringComparison.OrdinalIgnoreCase) && currentRailSearchTabViewModel != null)
            {
                currentRailSearchTabViewModel.RefreshRailPassengers(refreshConfigs: true, sendEvent: true);
            }
        }

        private void OnWorkareaChanged(object sender, CoreHelperEventArgs e)
        {
            // Re-evaluates visibility, the policy flag and the carriers for the new work area.
            RefreshRailTab();
        }

        private void OnUserEmulated(object sender, CoreHelperEventArgs e)
        {
            // A tab may be missing when the earlier user lacked rail authorization, so emulation
            // creates it before refreshing.
            if (currentRailSearchTabViewModel == null)
            {
                AddSmartpanelRailTab();
            }

            RefreshRailTab();
        }

        private void OnUserSignedOff(object sender, CoreHelperEventArgs e)
        {
            // The tab is hidden unconditionally, without checking authorization.
            RefreshRailTabVisibility(ModifyTabAction.Hide);
        }

        /// <summary>
        /// Called when the booking file is displayed in the smartpanel.
        /// </summary>
        /// <param name="e">The <see cref="BookingFileDisplayedEventArgs"/> instance containing the event data.</param>
        private void OnBookingFileDisplayed(BookingFileDisplayedEventArgs e)
        {
            // Ignored when rail is unauthorized or the booking file is null; the inner check also
            // skips it when no tab exists.
            if (TenantHelper.Instance.IsNonHostContentRailAuthorized() && e.BookingFile != null)
            {
                if (currentRailSearchTabViewModel != null)
                {
                    // Pending work is cancelled and passengers are reloaded without configs or an
                    // event before the tab refresh.
                    currentRailSearchTabViewModel.CancelOperation();
                    currentRailSearchTabViewModel.RefreshRailPassengers(refreshConfigs: false, sendEvent: false);
                    RefreshRailTab(e.BookingFile);
                    // Runs after the refresh so the policy flag reflects the current tenant.
                    GetCardsFromPolicy(e.BookingFile);
                }
            }
        }
        #endregion Smartpoint Events
        #endregion
    }
}
