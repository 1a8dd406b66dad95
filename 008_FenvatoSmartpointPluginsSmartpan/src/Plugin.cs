/*
 * Connects a side panel to host terminal windows and exposes named commands that other plugins
 * invoke to refresh the panel, add, change or look up tabs, and swap the content of the container
 * area. Execute only subscribes to host events. Once the host reports it is ready, services are
 * resolved from the container, the per-window setup is replayed for windows that are already open,
 * and terminal send and response hooks are attached. Each displayed booking file is stored in
 * BookingFile and compared with CachedBookingFile to decide whether the air tabs must reload. A
 * static lock serialises the two container-area commands.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Autofac;
using Fenvato.MvvmHelper;
using Fenvato.Smartpanel.Core.Common;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.MultiWindow.SidebarMenuButtons;
using Fenvato.Smartpoint.Controls.Pnr;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.Smartpanel.Helpers;
using Fenvato.Smartpoint.Plugins.Smartpanel.Properties;
using Fenvato.Smartpoint.Plugins.Smartpanel.Views;
using Fenvato.Smartpoint.Plugins.Smartpanel.ViewModels;
using Fenvato.Smartpoint.WindowsManager.Default;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Container;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;
using Smartpanel_Framework_Headers = Fenvato.Smartpoint.Plugins.Smartpanel.Properties.NonLocalizableResources;
using Resources = Fenvato.Smartpoint.Plugins.Smartpanel.Properties.Resources;
using Settings = Fenvato.Smartpoint.Plugins.Smartpanel.Properties.Settings;
using SmartpointSettings = Fenvato.Smartpoint.Properties.Settings;

namespace Fenvato.Smartpoint.Plugins.Smartpanel
{
    [SmartPointPlugin(
        Id = "{169BBB6A-A983-4F82-BAB1-0B53206E6D27}",
        Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}",
        Developer = "Jane Doe, John Roe, Alex Poe",
        Company = "Fenvato",
        Description = "Fenvato Smartpoint Smartpanel Plus.",
        Version = "5.0",
        Build = "1")]
    public class Plugin : HostPlugin
    {
        /// <summary>
        /// Static, so it is shared by every Plugin instance. SetContent and
        /// ReactivateDefaultContent both take it, so a content swap and a reactivation never run at
        /// the same time.
        /// </summary>
        private static readonly object padlock = new object();
        /// <summary>
        /// Resolved only on the embedded, single-window path of OnCreateSmartpointWindow, and
        /// resolved again on each pass through it.
        /// </summary>
        private IToolbarButtonService toolbarButtonService;
        /// <summary>
        /// Stays null until InstantiateSmartpointCoreService runs from the ready or window-created
        /// handlers. Later handlers such as OnBookingFileDisplayed and OnUserEmulated read it
        /// without a null check.
        /// </summary>
        private ISmartpointCoreService smartpointCoreService;
        private IPnrAssistCoreService pnrAssistCoreService;

        /// <summary>
        /// Last booking file that caused an air-tab refresh. ShouldUpdateAirTabs compares each new
        /// file against it and replaces it whenever it decides to refresh. While it is null, the
        /// next file always refreshes, and the ready and emulation handlers ask the core helper to
        /// reload booking data.
        /// </summary>
        internal static BookingFile CachedBookingFile { get; set; }

        /// <summary>
        /// Set on every display event whether or not anything changed. The tab enable rules in
        /// OnBookingFileDisplayed read it.
        /// </summary>
        internal static BookingFile BookingFile { get; private set; }

        /// <summary>
        /// Only subscribes handlers. Services are not resolved here; that waits for the ready
        /// event, so none of these handlers may run before the container can resolve services.
        /// </summary>
        public override void Execute()
        {
            Tracing.LogInformation(Smartpanel_Framework_Headers.PLUGIN_INITIALIZE);

            CoreHelper.Instance.OnSmartpointReady += new EventHandler<CoreHelperEventArgs>(OnSmartpointReady);

            PnrHelper.Instance.OnBookingFileDisplayed += OnBookingFileDisplayed;

            UIHelper.Instance.OnCreateSmartpointWindow += OnCreateSmartpointWindow;
            CoreHelper.Instance.OnWorkareaChanged += OnWorkareaChanged;

            UIHelper.Instance.OnTerminalConnectionChanged += OnTerminalConnectionChanged;
            CoreHelper.Instance.OnUserEmulated += OnUserEmulated;
        }

        /// <summary>
        /// Both arguments are ignored, so internal callers pass null. It returns an empty
        /// dictionary rather than null, unlike the container-area commands.
        /// </summary>
        [PluginInvokedMethod(Command = "SMARTPANELPLUS_REFRESH")]
        public Dictionary<string, object> RefreshSmartPanelPlus(IPlugin pluginSender, Dictionary<string, object> parameter)
        {
            PanelUiHelper.Instance.RefreshAirTabs(true, false);
            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Keys are ignored and every value is hard-cast to a tab model list, so a value of any
        /// other type throws InvalidCastException. A null dictionary is a no-op that still returns
        /// an empty result.
        /// </summary>
        [PluginInvokedMethod(Command = "SMARTPANELPLUS_ADD_TABITEM")]
        public Dictionary<string, object> AddTabItem(IPlugin pluginSender, Dictionary<string, object> parameter)
        {
            if (parameter != null)
            {
                foreach (var value in parameter.Values)
                {
                    PanelUiHelper.Instance.AddTabItems((List<ITabItemModel>)value);
                }
            }

            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Both keys are required. The content value must be a UIElement and the default flag must
        /// be a boxed bool. Example: content set to a Grid and the flag set to true adds the Grid
        /// as default content. A missing key throws ArgumentException, and a null dictionary throws
        /// ArgumentNullException, all while the lock is held, so the lock is released as the
        /// exception propagates.
        /// </summary>
        [PluginInvokedMethod(Command = "SMARTCONTAINERAREA_SETCONTENT")]
        public Dictionary<string, object> SetContent(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            lock (padlock)
            {
                if (parameters != null)
                {
                    UIElement content;
                    if (parameters.ContainsKey(Smartpanel_Framework_Headers.CONTENTPARAMETERKEY))
                    {
                        // The type test runs before the as-cast, so a null value stored under the
                        // key fails here as the wrong type instead of passing null on to the
                        // container area.
                        if (parameters[Smartpanel_Framework_Headers.CONTENTPARAMETERKEY] is UIElement)
                        {
                            content = parameters[Smartpanel_Framework_Headers.CONTENTPARAMETERKEY] as UIElement;
                        }
                        else
                        {
                            throw new ArgumentException(Smartpanel_Framework_Headers.CONTENTPARAMETERKEY + " parameter is not UIElement type.");
                        }
                    }
                    else
                    {
                        throw new ArgumentException(Smartpanel_Framework_Headers.CONTENTPARAMETERKEY + " parameter not found.");
                    }

                    bool isDefaultContent;
                    if (parameters.ContainsKey(Smartpanel_Framework_Headers.ISDEFAULTCONTENTPARAMETERKEY))
                    {
                        // This is an unboxing cast: a non-bool value throws InvalidCastException
                        // and a null value throws NullReferenceException, neither of which is
                        // wrapped as ArgumentException.
                        isDefaultContent = (bool)parameters[Smartpanel_Framework_Headers.ISDEFAULTCONTENTPARAMETERKEY];
                    }
                    else
                    {
                        throw new ArgumentException(Smartpanel_Framework_Headers.ISDEFAULTCONTENTPARAMETERKEY + " parameter not found.");
                    }

                    UIHelper.Instance.AddToSmartContainerArea(content, isDefaultContent);
                }
                else
                {
                    throw new ArgumentNullException(nameof(parameters));
                }
            }

            // Returns null on success, so callers of this command must not expect a dictionary
            // back.
            return null;
        }

        /// <summary>
        /// Takes the same lock as SetContent. Both arguments are ignored.
        /// </summary>
        [PluginInvokedMethod(Command = "SMARTCONTAINERAREA_RACTIVATE_DEFAULTCONTENT")]
        public Dictionary<string, object> ReactivateDefaultContent(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            lock (padlock)
            {
                UIHelper.Instance.ReactivateDefaultContent();
            }

            return null;
        }

        /// <summary>
        /// Without both keys the call does nothing. The action must be a boxed ModifyTabAction and
        /// the ids a List of strings, or the casts throw. Any action value outside the five cases
        /// falls to default and is ignored.
        /// </summary>
        [PluginInvokedMethod(Command = "SMARTPANEL_MODIFY_TAB")]
        public Dictionary<string, object> ModifyTabItem(IPlugin pluginSender, Dictionary<string, object> parameter)
        {
            if (parameter != null && parameter.ContainsKey("ModifyTabAction") && parameter.ContainsKey("TabIds"))
            {
                var modifyTabAction = (ModifyTabAction)parameter["ModifyTabAction"];
                var tabIds = (List<string>)parameter["TabIds"];

                switch (modifyTabAction)
                {
                    case ModifyTabAction.Show:
                        this.ShowTabItems(tabIds);
                        break;
                    case ModifyTabAction.Hide:
                        this.HideTabItems(tabIds);
                        break;
                    case ModifyTabAction.Disable:
                        this.DisableTabItems(tabIds);
                        break;
                    case ModifyTabAction.Enable:
                        this.EnableTabItems(tabIds);
                        break;
                    case ModifyTabAction.Focus:
                        // Focus uses only the first id in the list; see SelectTabItem.
                        this.SelectTabItem(tabIds);
                        break;
                    default:
                        break;
                }
            }

            return new Dictionary<string, object>();
        }

        /// <summary>
        /// The TabId key is read with the indexer, so a non-null dictionary without it throws
        /// KeyNotFoundException; ModifyTabItem guards with ContainsKey instead.
        /// </summary>
        [PluginInvokedMethod(Command = "SMARTPANELPLUS_GET_TABITEM")]
        public Dictionary<string, object> GetTabItem(IPlugin pluginSender, Dictionary<string, object> parameter)
        {
            if (parameter != null)
            {
                var tabItemId = (string)parameter["TabId"];
                // Null-conditionals cover a panel or view model that has not been created yet,
                // which then gives an empty result.
                var tabItems = PanelUiHelper.Instance?.SmartPanelControlViewModel?.TabItemsCollection;
                if (tabItems != null && tabItems.Any())
                {
                    // When tabs exist but none matches, the result still holds the Tab key with a
                    // null value. Example: tabs A and B with TabId C returns a Tab entry set to
                    // null, while no tabs at all returns an empty dictionary.
                    var tabItem = tabItems.FirstOrDefault(tab => tab.TabItemId == tabItemId);
                    return new Dictionary<string, object>
                    {
                        { "Tab", tabItem },
                    };
                }
            }

            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Returns false when either segment is null. Otherwise both must satisfy Equals and must
        /// also match on booking class and segment status code, which are compared explicitly on
        /// top of Equals.
        /// </summary>
        private static bool VerifyAirSegmentsAreEqual(AirSegment airSegment, AirSegment cacheAirSegment)
        {
            return cacheAirSegment != null && airSegment != null
                && cacheAirSegment.Equals(airSegment)
                && cacheAirSegment.BookingClass.Equals(airSegment.BookingClass)
                && cacheAirSegment.SegmentStatusCode.Equals(airSegment.SegmentStatusCode);
        }

        /// <summary>
        /// In the multi-window layout, a flex button goes into the left toolbar, or nothing is
        /// added when that toolbar is null. Otherwise a button goes into the custom toolbar, but
        /// only when that toolbar has no panel button yet. This matters because the method runs for
        /// each window-created event and again for every open window when the host becomes ready.
        /// </summary>
        private void AddSmartpanelPlusControlToSmartpointSidePanel(ISmartTerminalWindow smartTerminalWindow)
        {
            // This view model is used only by the multi-window branch.
            var viewModel = new SmartPanelPlusPnrToolbarButtonViewModel(smartpointCoreService.IsMultiWindowLayout, false);

            if (smartpointCoreService.IsMultiWindowLayout)
            {
                var smartPanelPlus = new SmartPanelButtonFlexToolBarView
                {
                    DataContext = viewModel,
                    Command = viewModel.ButtonCommand,
                };
                smartTerminalWindow.LeftToolbar?.Add(smartPanelPlus);
            }
            else
            {
                var customToolbarButtonCollection = smartTerminalWindow.CustomToolbar;
                if (!customToolbarButtonCollection.Any(e => e is SmartPanelPlusButtonToolBarView))
                {
                    // Toolbar button MVVM
                    var toolbarViewModel = new SmartPanelPlusButtonToolBarViewModel();
                    var smartPanelPlus = new SmartPanelPlusButtonToolBarView
                    {
                        DataContext = toolbarViewModel,
                        Command = toolbarViewModel.OpenSmartpanelCommand,
                    };

                    customToolbarButtonCollection.Add(smartPanelPlus);
                }
            }
        }

        /// <summary>
        /// The core service is resolved once and kept. The other service is resolved again on every
        /// call and the settings handler is added again each time, so repeated calls leave several
        /// identical subscriptions. Each of them only copies one setting, so they all write the
        /// same value.
        /// </summary>
        private void InstantiateSmartpointCoreService()
        {
            smartpointCoreService = smartpointCoreService ?? PnrAssistContainer.Instance.Resolve<ISmartpointCoreService>();
            pnrAssistCoreService = PnrAssistContainer.Instance.Resolve<IPnrAssistCoreService>();

            pnrAssistCoreService.OnGlobalSettingsApplied += PnrAssistCoreService_OnGlobalSettingsApplied;
        }

        /// <summary>
        /// Copies the host auto-refresh setting into the panel view model. When the panel has not
        /// been created yet nothing happens, and the value is not applied later by this handler.
        /// </summary>
        private void PnrAssistCoreService_OnGlobalSettingsApplied(object sender, CoreHelperEventArgs e)
        {
            if (PanelUiHelper.Instance.SmartPanelControlViewModel != null)
            {
                PanelUiHelper.Instance.SmartPanelControlViewModel.IsAutoRefresh = SmartpointSettings.Default.SmartPanelAutoRefresh;
            }
        }

        /// <summary>
        /// An empty list does nothing; otherwise only the first id is selected and the rest are
        /// ignored.
        /// </summary>
        private void SelectTabItem(List<string> tabItemIds)
        {
            if (tabItemIds.Any())
            {
                PanelUiHelper.Instance.SelectTabItem(tabItemIds.FirstOrDefault());
            }
        }

        /// <summary>
        /// Applies the helper call to each id in turn; an empty list is a no-op, and a null list
        /// throws. The three methods below follow the same pattern.
        /// </summary>
        private void EnableTabItems(List<string> tabItemIds)
        {
            foreach (var tabItemId in tabItemIds)
            {
                PanelUiHelper.Instance.EnableTabItem(tabItemId);
            }
        }

        private void DisableTabItems(List<string> tabItemIds)
        {
            foreach (var tabItemId in tabItemIds)
            {
                PanelUiHelper.Instance.DisableTabItem(tabItemId);
            }
        }

        private void HideTabItems(List<string> tabItemIds)
        {
            foreach (var tabItemId in tabItemIds)
            {
                PanelUiHelper.Instance.HideTabItem(tabItemId);
            }
        }

        private void ShowTabItems(List<string> tabItemIds)
        {
            foreach (var tabItemId in tabItemIds)
            {
                PanelUiHelper.Instance.ShowTabItem(tabItemId);
            }
        }

        /// <summary>
        /// Order matters: services must exist before the window replay and the layout checks below
        /// that read IsMultiWindowLayout. Everything runs in one try block, so an exception in an
        /// early step leaves only a log entry, and the terminal hooks at the end are never
        /// attached.
        /// </summary>
        private void OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            try
            {
                this.InstantiateSmartpointCoreService();

                // The windows opened before the plug-ins loaded get what a window created later gets.
                foreach (var window in UIHelper.Instance.SmartTerminalWindows.ToList())
                {
                    // ToList takes a snapshot, so the loop does not enumerate the live window
                    // collection while the setup handler runs for each window.
                    OnCreateSmartpointWindow(window, EventArgs.Empty);
                }

                // Embedding in the viewer happens only in the single-window layout; the
                // multi-window layout uses the flex panel instead.
                if (Settings.Default.EmbedInPnrViewer && !smartpointCoreService.IsMultiWindowLayout)
                {
                    PanelUiHelper.Instance.EmbedInPnrViewer();
                }

                // Booking data is reloaded only when the host has a current session and nothing
                // has been cached yet, which avoids a reload when a booking has already been seen.
                if (!smartpointCoreService.CurrentConnection.HostUserSettings.IsCurrentSessionNull && CachedBookingFile == null)
                {
                    smartpointCoreService.CurrentCoreHelper.UpdateHostUserSettingsAndBookingFile(smartpointCoreService.CurrentUIHelper.CurrentTEControl.Connection);
                }

                CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += new EventHandler<TerminalEventArgs>(OnTerminalPreSend);
                CoreHelper.Instance.TerminalCommunication.OnTerminalPreResponse += OnTerminalPreResponse;
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, "Exception On Smartpoint Ready for Smartpanel.");
            }
        }

        private void OnTerminalPreResponse(object sender, TerminalEventArgs e)
        {
            if (Regex.IsMatch(e.TerminalEntry, "^(I|E|R|ET)$"))
            {
                Tracing.LogInformation($"Entry {e.TerminalEntry} catched.");
                if (SmartpointSettings.Default.SmartPanelAutoRefresh && e.TerminalResponse.Any(r => r.StartsWith("IGNORED") || r.StartsWith("IGND") || r.StartsWith("OK") || e.TerminalResponse.Any(resp => resp.Contains("IGNORED WITH NEXT I OR IR"))))
                {
                    PanelUiHelper.Instance?.SmartPanelControlViewModel?.SetDefaultTemplate();
                }
            }
        }

        /// <summary>
        /// Connection and work-area changes both reuse the refresh command, passing this and null
        /// because the command ignores its arguments.
        /// </summary>
        private void OnTerminalConnectionChanged(object sender, TerminalConnectionChangedArgs e)
        {
            RefreshSmartPanelPlus(this, null);
        }

        private void OnWorkareaChanged(object sender, CoreHelperEventArgs e)
        {
            RefreshSmartPanelPlus(this, null);
        }

        /// <summary>
        /// Runs once per new terminal window and is replayed for existing windows on ready. Senders
        /// that are not terminal windows are ignored, and the menu item is always added. When not
        /// embedded, only the toolbar button is added. When embedded in the multi-window layout, a
        /// search-menu entry, a toggle binding, a flex toolbar button and an optional auto-launch
        /// are added. When embedded in a single window, a PNR toolbar button goes through the
        /// toolbar service.
        /// </summary>
        private void OnCreateSmartpointWindow(object sender, EventArgs e)
        {
            this.InstantiateSmartpointCoreService();
            var smartTerminalWindow = sender as ISmartTerminalWindow;

            if (smartTerminalWindow != null)
            {
                MenuHelper.AddMenuItem(smartTerminalWindow);
                if (Settings.Default.EmbedInPnrViewer)
                {
                    if (UIHelper.Instance.IsMultiWindowLayout)
                    {
                        // This is a hard cast to the concrete window class, so a sender that
                        // implements the interface through some other class throws
                        // InvalidCastException here.
                        var searchSidebarButton = UIHelper.Instance.GetSearchSidebarButton(((SmartTerminalWindow)sender).SmartpointUserControl);
                        if (searchSidebarButton != null)
                        {
                            // So we add smartpanel option into the 'Search menu'
                            var menuItem = new System.Windows.Controls.MenuItem
                            {
                                Header = Smartpanel_Framework_Headers.SMARTPANEL_FLEXWINDOW_TITLE,
                                Command = new RelayCommand(a => this.OpenFlexSmartpanel()),
                            };
                            // Inserts the entry at position 4 of the button's view, which must be
                            // a StackPanel or the cast throws.
                            searchSidebarButton.AddMenuItem((StackPanel)searchSidebarButton.View, menuItem, 4);

                            // The AddSmartPanel command toggles the panel instead of only opening
                            // it. The binding is registered only when the search button was found.
                            smartTerminalWindow.CommandBindings.Add(new CommandBinding(MenuHelper.AddSmartPanel, delegate
                            {
                                this.ToggleSmartPanel();
                            }));
                        }

                        this.AddSmartpanelPlusControlToSmartpointSidePanel(smartTerminalWindow);
                        if (Settings.Default.LaunchSmartpanelPlusOnStartFlexMode)
                        {
                            // With this setting on, every window created in this mode calls
                            // CreateFlexSmartpanel, including each window replayed on ready.
                            PanelUiHelper.Instance.CreateFlexSmartpanel();
                        }
                    }
                    else
                    {
                        var viewModel = new SmartPanelPlusPnrToolbarButtonViewModel(smartpointCoreService.IsMultiWindowLayout, false);
                        var smartPanelPlus = new SmartPanelPlusPnrToolbarButtonView
                        {
                            DataContext = viewModel,
                        };
                        toolbarButtonService = PnrAssistContainer.Instance.Resolve<IToolbarButtonService>();
                        toolbarButtonService.AddToolbarButton(smartPanelPlus, sender as ISmartTerminalWindow);
                    }
                }
                else
                {
                    this.AddSmartpanelPlusControlToSmartpointSidePanel(smartTerminalWindow);
                }
            }
        }

        /// <summary>
        /// A visible panel is hidden rather than closed, so it can be shown again. Otherwise the
        /// panel is opened with menuClick set to false, so analytics records the key origin rather
        /// than the menu origin.
        /// </summary>
        private void ToggleSmartPanel()
        {
            var flexSmartpanel = UIHelper.Instance.GetSmartDialogWindow(Smartpanel_Framework_Headers.SMARTPANEL_WINDOW_ID);
            if (flexSmartpanel != null && flexSmartpanel.IsVisible)
            {
                flexSmartpanel.Hide();
            }
            else
            {
                this.OpenFlexSmartpanel(false);
            }
        }

        /// <summary>
        /// The stopwatch measures closing the toggle button plus creating the flex panel. It is
        /// stopped before the task starts, so the logged duration is fixed. The analytics call runs
        /// on a thread-pool task so the UI thread does not wait for it.
        /// </summary>
        private void OpenFlexSmartpanel(bool menuClick = true)
        {
            var watch = new Stopwatch();
            watch.Start();
            UIHelper.Instance.CloseToggleButton();
            PanelUiHelper.Instance.CreateFlexSmartpanel();
            watch.Stop();

            var accessOrigin = menuClick ? Smartpanel_Framework_Headers.ANALYTICS_ACCESSORIGIN_MENU : Smartpanel_Framework_Headers.ANALYTICS_ACCESSORIGIN_KEY;
            System.Threading.Tasks.Task.Run(() => PanelUiHelper.Instance.LogAccessOriginAnalytic(accessOrigin, watch.ElapsedMilliseconds));
        }

        /// <summary>
        /// The configured command is matched case-insensitively. Example: a setting of SP also
        /// matches sp. The entry is blanked and marked handled so it is not processed as a normal
        /// terminal entry. The two branches test opposite values of the embed setting, so at most
        /// one of them runs.
        /// </summary>
        private void OnTerminalPreSend(object sender, TerminalEventArgs e)
        {
            // Captured before either branch blanks the entry, so both checks test what the user
            // actually typed.
            var terminalEntry = e.TerminalEntry;

            if (!Settings.Default.EmbedInPnrViewer && terminalEntry.Equals(Settings.Default.SmartPanelPlusCommand, StringComparison.InvariantCultureIgnoreCase))
            {
                PanelUiHelper.Instance.CreatePanel();
                PanelUiHelper.Instance.ShowPanel();

                // Writes an empty message to the current terminal control after the panel is
                // shown.
                UIHelper.Instance.ShowMessageInTerminal(string.Empty, UIHelper.Instance.CurrentTEControl, true);

                e.TerminalEntry = string.Empty;
                e.Handled = true;
            }

            if (Settings.Default.EmbedInPnrViewer && terminalEntry.Equals(Settings.Default.SmartPanelPlusCommand, StringComparison.InvariantCultureIgnoreCase))
            {
                // The default content is reactivated first, then the panel is opened or refreshed,
                // and the terminal content is cleared last.
                UIHelper.Instance.ReactivateDefaultContent();

                e.Handled = true;
                e.TerminalEntry = string.Empty;

                if (UIHelper.Instance.IsMultiWindowLayout)
                {
                    PanelUiHelper.Instance.CreateFlexSmartpanel();
                }
                else
                {
                    this.RefreshSmartPanelPlus(this, null);

                    // After the refresh, the first tab is selected.
                    PanelUiHelper.Instance.SmartPanelControlViewModel.SelectedTabIndex = 0;
                }

                UIHelper.Instance.ClearContent(e.TEControl);
            }
        }

        /// <summary>
        /// BookingFile is updated before anything else. Panel work happens only when the panel has
        /// tabs. ShouldUpdateAirTabs runs before the layout check, so the cache still advances when
        /// this display does not refresh tabs right away. The tabs are marked to refresh when they
        /// next gain focus.
        /// </summary>
        private void OnBookingFileDisplayed(object sender, BookingFileDisplayedEventArgs e)
        {
            BookingFile = e.BookingFile;
            var smartpanelControlViewModel = PanelUiHelper.Instance?.SmartPanelControlViewModel;

            if (smartpanelControlViewModel?.TabItemsCollection != null && smartpanelControlViewModel.TabItemsCollection.Any())
            {
                smartpanelControlViewModel.IsRefreshRequiredOnFocus = true;
                var shouldUpdateTabsAirSegments = ShouldUpdateAirTabs(e);

                // The direct tab update is skipped in the multi-window layout, and also when
                // embedded with the stored height percentage at zero or less.
                if (!(smartpointCoreService.IsMultiWindowLayout ||
                    (Settings.Default.EmbedInPnrViewer &&
                    SmartpointSettings.Default.CurrentHeightPercentage <= Convert.ToDouble(0))))
                {
                    var bookingFileTemplate = smartpanelControlViewModel.CurrentBookingFileTemplate;
                    // The current template is stored in a static default before any refresh can
                    // replace the local value.
                    SmartpanelControlViewModel.DefaultCurrentBookingFileTemplate = bookingFileTemplate;

                    // Without auto-refresh, the tabs are not reloaded; only the Edit and Air
                    // Pricing tabs are enabled or disabled. They are found by comparing header
                    // text with the resource labels, so a tab whose header differs is left
                    // unchanged.
                    if (!smartpanelControlViewModel.IsAutoRefresh)
                    {
                        var editTab = smartpanelControlViewModel.TabItemsCollection.FirstOrDefault(x => x.Header == Resources.EDIT_HEADER_LABEL);
                        if (editTab != null)
                        {
                            // A null booking file gives false through the null-conditional, so the
                            // tab is disabled.
                            editTab.IsEnabled = BookingFile?.AirSegments.Any() ?? false;
                        }

                        var airPricingTab = smartpanelControlViewModel.TabItemsCollection.FirstOrDefault(x => x.Header == Resources.AIRPRICING_TAB_HEADER);
                        if (airPricingTab != null)
                        {
                            airPricingTab.IsEnabled = BookingFile?.AirSegments.Any() ?? false;
                        }
                    }
                    else
                    {
                        if (shouldUpdateTabsAirSegments)
                        {
                            // Passed by ref, so the call can replace the local template. The tabs
                            // below then receive the replaced value, while the static default
                            // keeps the earlier one.
                            smartpanelControlViewModel.SetSelectedTemplate(ref bookingFileTemplate);
                        }

                        foreach (var tab in smartpanelControlViewModel.TabItemsCollection)
                        {
                            // Every tab is notified of the display even when nothing changed; its
                            // data is reloaded only when a change was detected.
                            tab.OnBookingFileDisplayed?.Invoke(e);
                            if (shouldUpdateTabsAirSegments)
                            {
                                tab.RefreshTabData?.Invoke(bookingFileTemplate);
                            }
                        }
                    }
                }

                // Makes sure the static default is set at least once, including when the layout
                // check above skipped the direct update.
                if (SmartpanelControlViewModel.DefaultCurrentBookingFileTemplate == null)
                {
                    SmartpanelControlViewModel.DefaultCurrentBookingFileTemplate = smartpanelControlViewModel.CurrentBookingFileTemplate;
                }
            }
        }

        /// <summary>
        /// A null booking file returns true and leaves the cache alone. With no cache, or when the
        /// last entry was exactly I, the result is true even for an unchanged file. Any difference
        /// in air segments, passengers or client file associations also gives true. Whenever the
        /// result is true for a non-null file, that file becomes the new cache.
        /// </summary>
        private bool ShouldUpdateAirTabs(BookingFileDisplayedEventArgs e)
        {
            var shouldRefreshData = false;
            if (e.BookingFile != null)
            {
                if (CachedBookingFile != null)
                {
                    // A different number of segments is enough to refresh. Example: 2 cached
                    // segments and 3 incoming gives true.
                    if (e.BookingFile.AirSegments.Count != CachedBookingFile.AirSegments.Count)
                    {
                        shouldRefreshData = true;
                    }
                    else
                    {
                        for (int i = 0; i < e.BookingFile.AirSegments.Count; i++)
                        {
                            var airSegment = e.BookingFile.AirSegments[i];
                            var cacheAirSegment = CachedBookingFile.AirSegments[i];

                            // The string forms are compared first. A mismatch continues to the
                            // next index, while a segment-number mismatch stops the loop, since
                            // either way the result is already true.
                            if (cacheAirSegment.ToString() != airSegment.ToString())
                            {
                                shouldRefreshData = true;
                                continue;
                            }
                            else if (cacheAirSegment.SegmentNumber != airSegment.SegmentNumber)
                            {
                                shouldRefreshData = true;
                                break;
                            }
                            else if (!VerifyAirSegmentsAreEqual(airSegment, cacheAirSegment))
                            {
                                shouldRefreshData = true;
                            }
                        }
                    }

                    // Passenger changes count only when the incoming list is not null. A missing
                    // cached list, a different count, or any element difference in order triggers
                    // a refresh.
                    if (e.BookingFile.PassengerList != null && (CachedBookingFile.PassengerList == null
                        || e.BookingFile.PassengerList.Count != CachedBookingFile.PassengerList.Count
                        || !CachedBookingFile.PassengerList.SequenceEqual(e.BookingFile.PassengerList)))
                    {
                        shouldRefreshData = true;
                    }

                    // Client file associations are compared only when both lists are present. A
                    // null on either side is treated as no change, and otherwise the business
                    // titles are compared index by index.
                    if (e.BookingFile.ClientFileAssociations != null && CachedBookingFile.ClientFileAssociations != null)
                    {
                        if (e.BookingFile.ClientFileAssociations.Count != CachedBookingFile.ClientFileAssociations.Count)
                        {
                            shouldRefreshData = true;
                        }
                        else
                        {
                            for (int i = 0; i < e.BookingFile.ClientFileAssociations.Count; i++)
                            {
                                if (CachedBookingFile.ClientFileAssociations[i].BusinessTitle != e.BookingFile.ClientFileAssociations[i].BusinessTitle)
                                {
                                    shouldRefreshData = true;
                                }
                            }
                        }
                    }
                }

                if (shouldRefreshData || CachedBookingFile == null || e.Connection.LastEntry == "I")
                {
                    CachedBookingFile = e.BookingFile;
                    shouldRefreshData = true;
                }
            }
            else if (e.BookingFile == null)
            {
                // A null booking file counts as a change so that the tabs refresh, but the cache
                // keeps the previous file.
                shouldRefreshData = true;
            }

            return shouldRefreshData;
        }

        /// <summary>
        /// When nothing has been cached yet, booking data is reloaded for the emulated user first,
        /// then the air tabs refresh in either case. This depends on the core service already
        /// having been resolved by the ready handler.
        /// </summary>
        private void OnUserEmulated(object sender, CoreHelperEventArgs e)
        {
            if (CachedBookingFile == null)
            {
                smartpointCoreService.CurrentCoreHelper.UpdateHostUserSettingsAndBookingFile(UIHelper.Instance.CurrentTEControl.Connection);
            }

            PanelUiHelper.Instance.RefreshAirTabs(false, false);
        }
    }
}
