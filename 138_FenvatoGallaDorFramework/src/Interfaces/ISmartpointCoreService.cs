using System;
using System.Windows.Controls;
using System.IO;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.GallaDor.Utils.Events;
using Fenvato.TravelData;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using System.Windows.Documents;
using System.Windows;
using Fenvato.Smartpoint.Helpers.AgentAlerts;
using Fenvato.Smartpoint.Enterprise.Models;
using Fenvato.Smartpoint.Controls.Pnr;
using System.Globalization;
using System.Threading.Tasks;
using Fenvato.GallaDor.Framework;

namespace Fenvato.GallaDor.Framework.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Framework.SmartpointCoreService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface ISmartpointCoreService
    {
        /// <summary>fired when terminal connection changed</summary>
        event EventHandler<TerminalConnectionChangedArgs> OnTerminalConnectionChanged;

        /// <summary>Fired when the main form is loaded</summary>
        event EventHandler<CoreHelperEventArgs> OnSmartpointReady;

        /// <summary>event fired when the user changes the workarea among the preferreds in Toolbar</summary>
        event EventHandler<CoreHelperEventArgs> OnWorkareaChanged;

        /// <summary>event fired before workarea is changed, after selecting the user from menu in toolbar</summary>
        event EventHandler<CoreHelperEventArgs> OnWorkareaChanging;

        /// <summary>Fired when an user is emulated</summary>
        event EventHandler<CoreHelperEventArgs> OnUserEmulated;

        /// <summary>Fired when an user sign in</summary>
        event EventHandler<CoreHelperEventArgs> OnUserSignedOn;

        /// <summary>Fired when an user sign off</summary>
        event EventHandler<CoreHelperEventArgs> OnUserSignedOff;

        /// <summary>Fired before the Sign On window shows</summary>
        event EventHandler<CoreHelperEventArgs> OnSignOnWindowOpening;

        /// <summary>Fired when an interstiatial countdown reaches zero.</summary>
        event EventHandler<CoreHelperEventArgs> OnIdle;

        /// <summary>Fired when any command is sent in the TE.Control</summary>
        event EventHandler<CoreHelperEventArgs> OnSendEntryInTE;

        /// <summary>fired before a command is sent to terminal</summary>
        event EventHandler<TerminalEventArgs> OnTerminalPreSend;

        /// <summary>Fired when a command is received after being sent in the TE.Control</summary>
        event EventHandler<CoreHelperEventArgs> OnReceiveResponseInTE;

        /// <summary>Fired each time a command in invoked via InvokePluginCommand (by this or other plugins)</summary>
        event EventHandler<InvokePluginCommandEventArgs> OnInvokePluginCommand;

        /// <summary>Fired when the state of the EntriesBlocker of the SmartPoint change</summary>
        event EventHandler<EntriesBlockerStatusChangedEventArg> OnEntriesBlockerStatusChanged;

        /// <summary>Fired when plugins are loaded</summary>
        event EventHandler<CoreHelperEventArgs> OnPluginsLoaded;

        /// <summary>Fired when you can call CreateNewSmartDialogWindow</summary>
        event EventHandler<EventArgs> OnCreateSmartpointWindow;

        /// <summary>called when BookingFileDisplayed is raised.</summary>
        event EventHandler<BookingFileDisplayedEventArgs> OnBookingFileDisplayed;

        /// <summary>called when smartpointControl is created</summary>
        event EventHandler OnSmartpanelControlCreated;

        /// <summary>called when SmartpointTerminalWindow changed</summary>
        event EventHandler<EventArgs> OnTerminalWindowActivated;

        /// <summary>Gets the instance of TerminalCommunicationHelper object that provides the means for communication with the Terminal.</summary>
        TerminalCommunicationHelper TerminalCommunication { get; }

        /// <summary>Gets the current connection details object.</summary>
        Connection CurrentConnection { get; }

        /// <summary>Gets the current SmartpointWindow.</summary>
        ISmartpointWindow CurrentSmartpointWindow { get; }

        /// <summary>Gets the current SmartpointWindow if the current window is not dialog.</summary>
        ISmartpointWindow CurrentSmartTerminalWindow { get; }

        /// <summary>Gets the current SmartpointWindow collection.</summary>
        ReadOnlyCollection<ISmartTerminalWindow> SmartTerminalWindows { get; }

        /// <summary>Gets a string containing the name of the default workarea from the connection details</summary>
        string CurrentWorkArea { get; }

        /// <summary>Gets the current TEControl (terminal output area control).</summary>
        TEControl CurrentTEControl { get; }

        /// <summary>Gets the current SmartpointUserControl. If is opened a SmartpointWindow it returns this control, otherwise it returns the one that is on the MainForm. BEWARE: this can return NULL if you're accessing it when the SmartpointWindow has already been closed!!!!</summary>
        SmartpointUserControl CurrentSmartpointUserControl { get; }

        /// <summary>Gets the current PnrViewerControl. If is opened a SmartpointWindow it returns this control, otherwise it returns the one that is on the MainForm. BEWARE: this can return NULL if you're accessing it when the SmartpointWindow has already been closed!!!!</summary>
        PnrViewerControl CurrentPnrViewerControl { get; }

        /// <summary>Gets the pnr assistant menu item.</summary>
        MenuItem PnrAssistMenu { get; }

        /// <summary>Gets the status of the multi window mode.</summary>
        bool IsMultiWindowLayout { get; }

        /// <summary>Gets the base Local AppData folder.</summary>
        DirectoryInfo LocalAppDataFolder { get; }

        /// <summary>Gets the UI Helper.</summary>
        UIHelper CurrentUIHelper { get; }

        /// <summary>Gets the Core Helper.</summary>
        CoreHelper CurrentCoreHelper { get; }

        /// <summary>Gets the agent alerts helper.</summary>
        AgentAlertsHelper CurrentAgentAlertsHelper { get; }

        /// <summary>Gets the Pnr helper.</summary>
        PnrHelper CurrentPnrHelper { get; }

        /// <summary>Raised when the SmartpanelControl has been created.</summary>
        void RaiseOnSmartpanelControlCreated();

        /// <summary>Sends a command in the Terminal Emulator</summary>
        void SendCommandInCurrentTE(string command, bool showInTE = true, bool addToHistory = true);

        /// <summary>Disables the entries blocker for blockable commands</summary>
        void DisableBlockerForBlockedCommands();

        /// <summary>Enables the entries blocker for blockable commands</summary>
        void EnableBlockerForBlockedCommands();

        /// <summary>Sets a menu in a specified position in the terminal menu header</summary>
        void SetMenu(MenuItem menu, int position, ISmartTerminalWindow terminalWindow);

        /// <summary>Removes an existing menu from the Terminal menu. This method does not actually remove the MenuItem from the View. It simply hides the object by removing it from the SmartTerminalMenu.Items collection and settings Visibility = Collapsed.</summary>
        SmartTerminalMenu RemoveMenuItem(object menuItemHeader, ISmartTerminalWindow terminalWindow);

        /// <summary>Displays a message in the terminal</summary>
        void SetMessageInCurrentTerminal(string message);

        /// <summary>Displays a message in the terminal respecting the parameter</summary>
        void SetMessageInCurrentTerminal(string message, bool addSOM);

        /// <summary>Return the window you need if it was open by it's name</summary>
        ISmartpointWindow GetWindowByName(string windowName);

        /// <summary>Sets a paragraph element content in the CurrentTEControl window</summary>
        void SetContentInCurrentTeControl(Paragraph content);

        /// <summary>Raises the interstitial, which shows an indeterminate progress bar, on the Window and disables the TE until the EndInterstitial method is called.</summary>
        void ShowBusy(string message);

        /// <summary>Hides the progress bar and re-enables the user INTERFACE.</summary>
        void HideBusy();

        /// <summary>Looks at the window and then closes the toggle button that opens the window.</summary>
        void CloseToggleButton();

        /// <summary>Close a window by WindowId.</summary>
        void CloseWindowByWindowID(string windowId);

        /// <summary>creates a window that has the ability of being minimized to its toggle button</summary>
        ISmartpointWindow CreateMinimizableWindow(ISmartpointWindowCreationOptions options);

        ISmartDialogWindow CreateNewSmartDialogWindow(string windowId);

        ISmartBrowserWindow CreateNewSmartBrowserWindow(string windowId);

        /// <summary>creates a new Window and shows it</summary>
        void CreateAndShowWindow(
            FrameworkElement content,
            string name,
            string title,
            bool isDialog,
            ISmartpointWindow owner,
            ResizeMode resizeMode = ResizeMode.CanResize,
            bool waitUntilClosed = false,
            bool minimizable = false);

        void ShowWindow(bool isDialog, bool waitUntilClosed, ISmartpointWindow window);

        /// <summary>Gets a real WPF Window to be used as an Owner for another Window. If the ISmartpointWindow passed is a window created with the SmartpointCoreService.CreateMinimizableWindow, a "proxy Window" is returned.</summary>
        Window GetOwnerWindow(ISmartpointWindow window);

        /// <summary>Clears the data within the current TE control, with TE off or on</summary>
        void ClearCurrentTEControl();

        /// <summary>Shows a message in a MessageBox</summary>
        void ShowMessageBox(string message);

        /// <summary>Shows a message in a MessageBox</summary>
        MessageBoxResult ShowMessageBox(string message, MessageBoxButton messageBoxButton);

        /// <summary>Shows a message in a MessageBox</summary>
        MessageBoxResult ShowMessageBox(string message, MessageBoxButton messageBoxButton, MessageBoxImage icon);

        /// <summary>Shows a message in a MessageBox</summary>
        MessageBoxResult ShowMessageBox(string message, MessageBoxButton messageBoxButton, MessageBoxImage icon, MessageBoxResult defaultResult);

        /// <summary>Shows a message in a MessageBox</summary>
        MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult);

        /// <summary>Invokes a plugin command. NOTE that the InvokePluginCommandEventArgs.Parameters Dictionary contains a key/value pair where the Key is "PluginName" and the Value is the plugin name. This is, basically, for information purposes.</summary>
        void InvokePluginCommand(string commandName, Dictionary<string, Object> parameters, HostPlugin hostPlugin = null);

        /// <summary>Invokes a plugin command without parameters.</summary>
        void InvokePluginCommand(string commandName);

        /// <summary>Add a message to the agent alert window.</summary>
        void PushAgentAlertMessage(IMessage message, bool clearMessagesBefore, bool showPopup = false);

        /// <summary>Add a message to the agent alert window.</summary>
        void PushAgentAlertMessage(string messageCategory, string messageContent, MessageTypeEnum messageType, bool clearMessagesBefore, bool showPopup = false);

        /// <summary>Removes a message from the Agent Alert window</summary>
        void RemoveAgentAlertMessage(IMessage message);

        /// <summary>Removes all the messages of a specific category of the Agent Alert window</summary>
        void RemoveAgentAlertMessageOfCategory(string category);

        /// <summary>Get all messages of an instance of Exception and its inner exceptions.</summary>
        string GetExceptionMessages(Exception exception);

        /// <summary>Sends a message to the Notifier plugin for display in the R5C. Note it is up the R5C or any other plugin to provide icons.</summary>
        void SendToNotifier(string source, string messageType, string message);

        /// <summary>Checks the content of "Tools" menu in QSmart and QScript if there is a menu of given name</summary>
        bool MenuExistsInToolsMenu(SmartpointUserControl smartpointUserControl, string menuName);

        /// <summary>Method to set a Menu Item inside of the Tools Menu for QSmart and QScript.</summary>
        bool SetMenuItemInToolsMenu(MenuItem menuItem, SmartpointUserControl smartpointUserControl);
    }
}
