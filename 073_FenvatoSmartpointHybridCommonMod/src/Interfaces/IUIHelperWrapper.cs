/*
 * Declares the host UI access used by hybrid code. It covers terminal, dialog and browser windows,
 * toolbars and search menus, the WebView2 and adapter browsers, and agency, session and connection
 * details. It also covers message boxes, terminal commands and the no-close flag, plus
 * subscriptions to window creation and grid-view open and close.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Web.WebView2.Wpf;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.HybridCommonModule.Controls;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    public interface IUIHelperWrapper
    {
        /// <summary>
        /// Read-write, like the property of the same name on IBrowserHelperWrapper.
        /// </summary>
        string WindowId { get; set; }

        /// <summary>
        /// The optional index defaults to -1 when the caller gives no position.
        /// </summary>
        void SetMenuItemInSearchMenu(
            MenuItem menuItem,
            SmartpointUserControl smartpointUserControl,
            int index = -1
        );


        IEnumerable<ISmartTerminalWindow> GetSmartTerminalWindows();

        void SuscribeOnCreateSmartpointWindow(Action<object, EventArgs> action);

        void SubscribeOnGridViewOpen(Action<object, UIHelperArgs> action);

        void SubscribeOnGridViewClosed(Action<object, UIHelperArgs> action);

        /// <summary>
        /// Two browser getters: the WPF WebView2 control itself, and a SmartWebView2BrowserControl.
        /// </summary>
        WebView2 GetWebView2Browser();

        SmartWebView2BrowserControl GetSmartWebView2Browser();

        string GetCurrentPcc();

        string GetCurrentGds();

        string GetGtid();

        /// <summary>
        /// Unlike the parameterless getters around it, this takes a Connection and reads the
        /// environment for that connection.
        /// </summary>
        string GetEnvironment(Connection connection);

        string GetWorkflowId();

        string GetAgencyCountry();

        string GetAgencyCity();

        string GetAgencyState();

        string GetAgentSignOnInformation();

        ObservableCollection<SmartToolbarButtonBase> GetHeaderToolbar();

        void ShowMessage(string message);

        ISmartTerminalWindow GetCurrentSmartTerminalWindow();

        string GetCurrentWorkArea();

        /// <summary>
        /// Both menu getters take the control whose menu is wanted and return a WPF ItemCollection,
        /// the item type of an ItemsControl.
        /// </summary>
        ItemCollection GetSearchMenu(
            SmartpointUserControl smartpointUserControl
        );

        ItemCollection GetSearchGridViewMenu(
            SmartpointUserControl smartpointUserControl
        );

        /// <summary>
        /// Returns an IWpfWebBrowserAdapter rather than a concrete control, so callers see only its
        /// address, load, script, HTML and dev-tools members.
        /// </summary>
        IWpfWebBrowserAdapter GetSmartChromiumWebBrowser();

        ISmartpointWindow GetSmartBrowserWindow();

        void RetrieveBookingFile(string recordLocator);

        TEControl GetTEControl();

        string GetLastEntry();

        void ShowMessageInTerminal(string message);

        ObservableCollection<SmartCommandToolbarButton> GetCommandToolbar();

        ObservableCollection<UIElement> GetTopToolbar();

        bool IsFareShop();

        bool IsPricing();

        void ShowMessageWithIcon(string message, MessageBoxImage messageBoxImage);

        /// <summary>
        /// Unlike ShowMessageWithIcon, this takes the buttons to show and returns the one chosen as
        /// a MessageBoxResult.
        /// </summary>
        MessageBoxResult ShowResultMessageWithIcon(
            string message,
            MessageBoxButton messageBoxButton,
            MessageBoxImage messageBoxImage
        );

        void HideBrowserWindow();

        void ShowBrowserWindow();

        SessionedCommunicationFactory GetCommunicationFactory();

        HostUserSettings GetHostUserSettings();

        AgencyInformation GetAgencyInformation();

        string GetAgencyIATANumber();

        string GetAgencyCurrency();

        string GetAgencyGeoCity();

        /// <summary>
        /// The type parameter selects what to look for, but the out value is typed object, so
        /// callers must cast it themselves.
        /// </summary>
        bool TryGetDataContextFromTeControl<T>(out object dataContext);

        /// <summary>
        /// Returns only a bool; GetSearchMenuFromLeftToolbar below returns the MenuItem sequence
        /// itself.
        /// </summary>
        bool GetMenuItemsFromLeftToolbar(
            SmartpointUserControl smartpointUserControl,
            string menuName
        );

        ISmartDialogWindow GetNewSmartDialogWindow();

        /// <summary>
        /// Gets the current SmartTerminalWindow Owner.
        /// Owner is a ISmartpointWindow object and it is the window that launched the
        /// CurrentSmartTerminalWindow.If the current SmartTerminalWindow has more than 1 embedded window,
        /// it may correspond each embedded window.
        /// If the current SmartTerminalWindow has not owner, it returns null.
        /// </summary>
        /// <returns>Returns window that launched current SmartTerminalWindow.</returns>
        Window GetCurrentSmartTerminalOwnerWindow();

        ISmartpointWindow CreateNewSmartpointWindow();

        IWindowsSetting GetWindowSettings();

        IEnumerable<MenuItem> GetSearchMenuFromLeftToolbar(
            SmartpointUserControl smartpointUserControl
        );

        /// <summary>
        /// The command's output comes back as a read-only collection of strings.
        /// </summary>
        IReadOnlyCollection<string> SendTerminalCommand(string command);

        /// <summary>
        /// Stores a flag to avoid closing the terminal window at logout window opened.
        /// </summary>
        void SetNoClose(bool noClose);

        string GetSOM();

        /// <summary>
        /// Returns a flag to avoid closing the terminal window at logout window opened.
        /// </summary>
        bool GetNoClose();
    }
}
