/*
 * Exposes the shared UIHelper and CoreHelper singletons behind one interface instance, tied to a
 * window id. Most getters walk the current terminal control, then its connection and host user
 * settings, using null-conditional steps, so a missing link returns null and not an exception. A
 * few getters return empty strings instead. WindowId picks which owned window counts as the
 * browser window. The show, hide and WebView2 lookups all go through GetSmartBrowserWindow. When
 * no such window exists, they fall back to content embedded in the left panel. Some members send
 * terminal commands and parse the replies, and several hop onto the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Autofac;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.Search;
using Fenvato.Smartpoint.Controls.Search.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Controls;
using Fenvato.Smartpoint.HybridCommonModule.Implementations.WebView;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Helpers;
using Fenvato.Smartpoint.Container;
using Fenvato.Smartpoint.HybridCommonModule.Properties;

namespace Fenvato.Smartpoint.HybridCommonModule.Wrappers
{
    using GarrinoConnection = Fenvato.Smartpoint.Helpers.TerminalCommunicationHelper.GarrinoConnection;
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    using WorldspanConnection = Fenvato.Smartpoint.Helpers.TerminalCommunicationHelper.WorldspanConnection;
    public class UIHelperWrapper : IUIHelperWrapper
    {
        /// <summary>
        /// The id given here is the key later matched against SmartWindowID and window settings Id.
        /// </summary>
        public UIHelperWrapper(string windowId)
        {
            WindowId = windowId;
        }

        public string WindowId { get; set; }

        public string GetAgencyCity()
        {
            return UIHelper.Instance.CurrentTEControl?.Connection?.HostUserSettings
                ?.CurrentAgencyInformation?.City;
        }

        public string GetAgencyCountry()
        {
            return UIHelper.Instance.CurrentTEControl?.Connection?.HostUserSettings
                ?.CurrentAgencyInformation?.Country?.IsoCodeAlpha2;
        }

        public string GetAgencyState()
        {
            return UIHelper.Instance.CurrentTEControl?.Connection?.HostUserSettings
                ?.CurrentAgencyInformation?.State;
        }

        public string GetAgentSignOnInformation()
        {
            return UIHelper.Instance.CurrentTEControl?.Connection?.HostUserSettings
                ?.CurrentSession?.ActiveArea?.SignOnIdentifier;
        }

        /// <summary>
        /// A separate browser window wins over the panel. If that window exists but its Content is
        /// not a SmartWebView2BrowserControl, the result is null and the left panel is not checked.
        /// </summary>
        public SmartWebView2BrowserControl GetSmartWebView2Browser()
        {
            var browserWindow = GetSmartBrowserWindow();
            if (browserWindow != null)
            {
                return browserWindow.Content as SmartWebView2BrowserControl;
            }

            SmartWebView2BrowserControl leftPanelContent = null;
            // The left panel is a UI element, so it is read synchronously on the dispatcher thread
            // and then passed out through the captured local.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                leftPanelContent =
                    UIHelper.Instance.CurrentSmartpointUserControl.LeftPanel.Content as SmartWebView2BrowserControl;
            });

            return leftPanelContent;
        }

        public Microsoft.Web.WebView2.Wpf.WebView2 GetWebView2Browser()
        {
            var smartWebView2BrowserControl = GetSmartWebView2Browser();

            return smartWebView2BrowserControl?.WebBrowserControl;
        }
        
        /// <summary>
        /// Each call wraps the current WebView2 in a new adapter; no adapter is made when no
        /// WebView2 is found.
        /// </summary>
        public IWpfWebBrowserAdapter GetSmartChromiumWebBrowser()
        {
            var smartChromiumWebBrowser = GetWebView2Browser();
            return smartChromiumWebBrowser == null ? null : new WpfWebBrowserAdapter(smartChromiumWebBrowser);
        }

        public ObservableCollection<SmartCommandToolbarButton> GetCommandToolbar()
        {
            return UIHelper.Instance.CurrentSmartTerminalWindow?.CommandToolbar;
        }

        public string GetCurrentGds()
        {
            // With no current control the whole expression is null, so the GDS code lookup is
            // skipped.
            return UIHelper.Instance.CurrentTEControl?.Gds.ToCode();
        }

        public string GetCurrentPcc()
        {
            return UIHelper.Instance.CurrentTEControl?.Connection?.HostUserSettings?.CurrentPcc;
        }

        public ISmartTerminalWindow GetCurrentSmartTerminalWindow()
        {
            return UIHelper.Instance.CurrentSmartTerminalWindow;
        }

        /// <summary>
        /// Unlike most getters here, this one turns a missing work area into an empty string.
        /// </summary>
        public string GetCurrentWorkArea()
        {
            return UIHelper.Instance.CurrentTEControl?.Connection?.HostUserSettings?.CurrentWorkArea ??
                   string.Empty;
        }

        /// <summary>
        /// The identifier source depends on the connection type. With no connection, or a type not
        /// listed, the result is an empty string.
        /// </summary>
        public string GetGtid()
        {
            var gtid = string.Empty;
            if (UIHelper.Instance.CurrentSmartpointUserControl?.Connection?.ConnectionType is GdConnection)
            {
                gtid = CoreHelper.Instance.GetGtidInformation(UIHelper.Instance.CurrentTEControl)?.Gtid;
                if (string.IsNullOrWhiteSpace(gtid)) return string.Empty;

                // A lone ">" is not used as the id. The terminal is asked with "+J", and the text
                // after the marker phrase is kept. For example, "The Terminal Identifier is  1A2B
                // " gives "1A2B", and an empty string results if no reply line has the phrase.
                if (gtid?.Length == 1 && gtid.Contains(">"))
                {
                    gtid = string.Empty;
                    var content = UIHelper.Instance.CurrentTEControl?.Connection?.CommunicationFactory
                        ?.SendTerminalCommand("+J")
                        ?.FirstOrDefault(line => line.Contains("The Terminal Identifier is "));

                    if (content != null)
                    {
                        gtid = content.Replace("The Terminal Identifier is ", string.Empty).Trim();
                    }
                }
            }
            else if (UIHelper.Instance.CurrentSmartpointUserControl?.Connection?.ConnectionType is GarrinoConnection
                     garrinoConnection)
            {
                // For Garrino and Worldspan connections the SIDID is used as the identifier and may
                // be null.
                gtid = garrinoConnection?.SIDID;
            }
            else if (UIHelper.Instance.CurrentSmartpointUserControl?.Connection?.ConnectionType is
                     WorldspanConnection worldSpanConnection)
            {
                // As in the Garrino branch, this can be null rather than empty.
                gtid = worldSpanConnection?.SIDID;
            }

            return gtid;
        }

        /// <summary>
        /// Only the first reply line to "ZUTPF SYIDA" is checked. The match may start anywhere in
        /// that line, but it needs exactly two whitespace characters after "SYSTEM:" and then three
        /// word characters. "SYSTEM:  ABCD" yields "ABC". With three spaces, no reply, or no match,
        /// "CRE" is returned.
        /// </summary>
        public string GetEnvironment(Connection connection)
        {
            var verificationPattern = "SYSTEM:\\s{2}(?<Environment>\\w{3})";
            var environment = "CRE";

            var result = connection.CommunicationFactory.SendTerminalCommand("ZUTPF SYIDA");

            if (result?.Count > 0)
            {
                var regexResult = System.Text.RegularExpressions.Regex.Match(result[0], verificationPattern);

                if (regexResult.Success)
                {
                    environment = regexResult.Groups["Environment"].Value;
                }
            }

            return environment;
        }

        public ObservableCollection<SmartToolbarButtonBase> GetHeaderToolbar()
        {
            return UIHelper.Instance.GetCurrentWindowFromMultiWindowControl()?.ContextualToolbar;
        }

        /// <summary>
        /// Returns an empty string, not null, when there is no control or no last entry.
        /// </summary>
        public string GetLastEntry()
        {
            return GetTEControl()?.LastEntry ?? string.Empty;
        }

        public ItemCollection GetSearchGridViewMenu(SmartpointUserControl smartpointUserControl)
        {
            return smartpointUserControl is null
                ? null
                : UIHelper.Instance.GetSearchGridViewMenu(smartpointUserControl)?.Items;
        }

        /// <summary>
        /// The menu is found by the XAML name "SearchMenu" in the terminal menu's name scope. Null
        /// comes back if the control or its menu is missing, or if the named element is not a
        /// SmartMenuItem.
        /// </summary>
        public ItemCollection GetSearchMenu(SmartpointUserControl smartpointUserControl)
        {
            if (smartpointUserControl is null) return null;

            ItemCollection menuItems = null;
            if (smartpointUserControl is not null && smartpointUserControl?.SmartTerminalMenu is not null)
            {
                var searchMenu =
                    smartpointUserControl?.SmartTerminalMenu?.FindName("SearchMenu") as SmartMenuItem;
                menuItems = searchMenu?.Items;
            }

            return menuItems;
        }

        /// <summary>
        /// Header text is matched as a case-sensitive substring, so a menuName of "Search" also
        /// matches a header such as "Search Air".
        /// </summary>
        public bool GetMenuItemsFromLeftToolbar(SmartpointUserControl smartpointUserControl, string menuName)
        {
            return UIHelper.Instance.GetAllMenuItemsFromLeftToolbar(smartpointUserControl)
                .Any(a => a.Header.ToString().Contains(menuName));
        }

        /// <summary>
        /// The lookup runs synchronously on the UI thread and stores the first owned window whose
        /// SmartWindowID equals WindowId in the field. Each call overwrites it, and it becomes null
        /// when none match.
        /// </summary>
        public ISmartpointWindow GetSmartBrowserWindow()
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                _smartpointWindow = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentSmartTerminalWindow)
                    .OwnedWindows?.OfType<ISmartpointWindow>()
                    .FirstOrDefault(foundWindow => foundWindow.SmartWindowID == WindowId);
            });
            return _smartpointWindow;
        }

        public IEnumerable<ISmartTerminalWindow> GetSmartTerminalWindows()
        {
            return UIHelper.Instance.SmartTerminalWindows;
        }

        public TEControl GetTEControl()
        {
            return UIHelper.Instance.CurrentTEControl;
        }

        public ObservableCollection<UIElement> GetTopToolbar()
        {
            return UIHelper.Instance.CurrentSmartTerminalWindow?.HeaderToolbar;
        }

        /// <summary>
        /// A missing link in the chain returns null. Only an ArgumentNullException thrown while
        /// building the token parameters is turned into an empty string.
        /// </summary>
        public string GetWorkflowId()
        {
            try
            {
                var tokenInfo = UIHelper.Instance?.CurrentTEControl?.Connection?.HostUserSettings
                    ?.GetAgencyRelatedTokenInfoParameters();
                return tokenInfo?.TraceId;
            }
            catch (ArgumentNullException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads TerminalMode on whatever GetTEControl returns, without the null-conditional used
        /// by the getters above.
        /// </summary>
        public bool IsFareShop()
        {
            return GetTEControl().TerminalMode == TerminalMode.FareShop;
        }

        /// <summary>
        /// Pricing is detected purely from the text of the last terminal entry. It is true only
        /// when that entry begins with the FareQuote resource string.
        /// </summary>
        public bool IsPricing()
        {
            return GetLastEntry().StartsWith((UnlocalizableResources.FareQuote));
        }

        /// <summary>
        /// Each missing link ends the call silently, so no retrieval is attempted and no error is
        /// reported.
        /// </summary>
        public void RetrieveBookingFile(string recordLocator)
        {
            var teControl = UIHelper.Instance?.CurrentTEControl;
            if (teControl is null) return;

            var connection = teControl.Connection;
            if (connection is null) return;

            var communicationFactory = connection.CommunicationFactory;
            if (communicationFactory is null) return;

            communicationFactory?.RetrieveBookingFile(recordLocator);
        }

        public void SetMenuItemInSearchMenu(MenuItem menuItem, SmartpointUserControl smartpointUserControl,
            int index = -1)
        {
            UIHelper.Instance.SetMenuItemInSearchMenu(menuItem, smartpointUserControl, index);
        }

        public void ShowMessage(string message)
        {
            UIHelper.Instance.ShowMessageBox(message);
        }

        public void ShowMessageInTerminal(string message)
        {
            UIHelper.Instance.ShowMessageInTerminal(message, GetTEControl());
        }

        public void ShowMessageWithIcon(string message, MessageBoxImage messageBoxImage)
        {
            UIHelper.Instance.ShowMessageBox(message, messageBoxImage);
        }

        public MessageBoxResult ShowResultMessageWithIcon(string message, MessageBoxButton messageBoxButton,
            MessageBoxImage messageBoxImage)
        {
            return UIHelper.Instance.ShowMessageBox(message, messageBoxButton, messageBoxImage);
        }

        /// <summary>
        /// Each call attaches a new wrapping lambda to the UIHelper event. Subscribing twice runs
        /// the action twice per event, and because the lambda is not kept, this class cannot detach
        /// it.
        /// </summary>
        public void SubscribeOnGridViewClosed(Action<object, UIHelperArgs> action)
        {
            UIHelper.Instance.OnPanelClosed += (sender, arguments) => action.Invoke(sender, arguments);
        }

        public void SubscribeOnGridViewOpen(Action<object, UIHelperArgs> action)
        {
            UIHelper.Instance.OnPanelOpened += (sender, arguments) => action.Invoke(sender, arguments);
        }

        public void SuscribeOnCreateSmartpointWindow(Action<object, EventArgs> action)
        {
            UIHelper.Instance.OnCreateSmartpointWindow += (sender, arguments) => action.Invoke(sender, arguments);
        }

        /// <summary>
        /// Acts only on a separate browser window; an embedded panel is left unchanged. The env
        /// selector call comes before the window is collapsed.
        /// </summary>
        public void HideBrowserWindow()
        {
            var browserWindow = GetSmartBrowserWindow();
            if (browserWindow != null)
            {
                SmartpointContainer.Instance.Resolve<IEnvHelperWrapper>().DisableOrEnableEnvSelector(true);
                browserWindow.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Does nothing while the connection sync check fails. Otherwise an existing browser window
        /// is shown and restored, and without one the contextual left panel is opened instead.
        /// </summary>
        public void ShowBrowserWindow()
        {
            if (ConnectionSyncChecker.NotConnectionsInSync(this)) return;

            var browserWindow = GetSmartBrowserWindow();
            if (browserWindow != null)
            {
                ShowBrowserInWindow(browserWindow);
            }
            else
            {
                ShowBrowserEmbedded();
            }
        }

        public string GetAgencyCurrency()
        {
            return UIHelper.Instance.CurrentTEControl?.Connection?.HostUserSettings?.CurrentAgencyInformation
                ?.AAAandAATInformation?.AatCurrency?.Code;
        }

        public string GetAgencyGeoCity()
        {
            return UIHelper.Instance.CurrentTEControl?.Connection?.HostUserSettings?.CurrentHomeCityInformation
                ?.LocalCity?.CityCode;
        }

        public string GetAgencyIATANumber()
        {
            return UIHelper.Instance.CurrentTEControl?.Connection?.HostUserSettings?.CurrentAgencyInformation
                ?.AgencyAccountNumber;
        }

        public AgencyInformation GetAgencyInformation()
        {
            return UIHelper.Instance.CurrentTEControl?.Connection?.HostUserSettings?.CurrentAgencyInformation;
        }

        public SessionedCommunicationFactory GetCommunicationFactory()
        {
            return UIHelper.Instance.CurrentTEControl?.Connection?.CommunicationFactory;
        }

        public HostUserSettings GetHostUserSettings()
        {
            return UIHelper.Instance.CurrentTEControl?.Connection?.HostUserSettings;
        }

        /// <summary>
        /// Scans the terminal's rich text blocks for the first one of type T and hands out its
        /// DataContext. The result is false when no block matches or when its DataContext is null.
        /// </summary>
        public bool TryGetDataContextFromTeControl<T>(out object dataContext)
        {
            dataContext = null;
            var blockGetIfas = GetTEControl()
                .TerminalRTB.Document.Blocks.FirstOrDefault(b => b is T);
            if (blockGetIfas != null)
            {
                dataContext = blockGetIfas.DataContext;
            }

            return dataContext != null;
        }

        /// <summary>
        /// Every dialog made here gets the fixed title "Custom Environment".
        /// </summary>
        public ISmartDialogWindow GetNewSmartDialogWindow()
        {
            return UIHelper.Instance.CreateNewSmartDialogWindow("Custom Environment");
        }

        public Window GetCurrentSmartTerminalOwnerWindow()
        {
            return UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentSmartTerminalWindow);
        }

        public ISmartpointWindow CreateNewSmartpointWindow()
        {
            return UIHelper.Instance.CreateNewSmartpointWindow(WindowId);
        }

        /// <summary>
        /// Picks the settings entry whose Id equals WindowId; it is null when there is no windows
        /// manager or no entry matches.
        /// </summary>
        public IWindowsSetting GetWindowSettings()
        {
            return UIHelper.Instance.CurrentWindowsManager?.WindowsSettings.FirstOrDefault(win => win.Id == this.WindowId);
        }

        public IEnumerable<MenuItem> GetSearchMenuFromLeftToolbar(SmartpointUserControl smartpointUserControl)
        {
            return UIHelper.Instance.GetAllMenuItemsFromLeftToolbar(smartpointUserControl);
        }

        /// <summary>
        /// This only stores the flag; no member shown here reads it except GetNoClose.
        /// </summary>
        public virtual void SetNoClose(bool noClose)
        {
            this.noClose = noClose;
        }

        public bool GetNoClose()
        {
            return noClose;
        }

        public string GetSOM()
        {
            return CoreHelper.Instance.SOM;
        }

        /// <summary>
        /// Returns null rather than an empty collection when no control, connection or factory is
        /// available.
        /// </summary>
        public IReadOnlyCollection<string> SendTerminalCommand(string command)
        {
            return UIHelper.Instance.CurrentTEControl?.Connection?.CommunicationFactory?.SendTerminalCommand(command);
        }

        #region Private Methods

        private void ShowBrowserInWindow(ISmartpointWindow browserWindow)
        {
            SmartpointContainer.Instance.Resolve<IEnvHelperWrapper>().DisableOrEnableEnvSelector(true);
            browserWindow.Visibility = Visibility.Visible;
            browserWindow.WindowState = WindowState.Normal;
        }

        /// <summary>
        /// Opens the contextual left panel on the current control's user control, then closes the
        /// search window.
        /// </summary>
        private void ShowBrowserEmbedded()
        {
            UIHelper.Instance.ShowPanel(UIHelper.Instance.CurrentTEControl.SmartpointUserControl,
                Panels.ContextualLeftPanel);
            SearchHelper.CloseSearchWindow(false);
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Holds the last result of GetSmartBrowserWindow; it is written inside the dispatcher call
        /// and read right after.
        /// </summary>
        private ISmartpointWindow _smartpointWindow = null;

        private bool noClose = false;

        #endregion
    }
}
