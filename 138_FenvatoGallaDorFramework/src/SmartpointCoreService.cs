using System;
using System.Windows.Controls;
using System.IO;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.TravelData.HostAccess;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.GallaDor.Framework.Interfaces;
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

namespace Fenvato.GallaDor.Framework
{
    /// <summary>
    /// Service that contains all the SmartPoint methods and properties for the plugin.
    /// Every plugin has ONE instance of this object.
    /// DO NOT create new instance of this class! 
    /// The only way to obtain such an instance is to call GetService method of the Plugin class 
    /// that is the base for every plugin, imported in every single file of the project.
    /// </summary>
    public class SmartpointCoreService : ISmartpointCoreService
    {

        /// <summary>
        /// Entries blocker status
        /// </summary>
        private EntriesBlockerStatusChangedEventArg entriesBlockerEventArg;

        /// <summary>
        /// Constructor for SmartpointCoreService
        /// </summary>
        public SmartpointCoreService()
        {
            // The constructor subscribes to singleton helpers and never unsubscribes. Each
            // instance adds its own relay, so every extra instance raises every host event once
            // more.
            CurrentUIHelper.OnTerminalConnectionChanged += (sender, args) =>
            {
                if (OnTerminalConnectionChanged != null)
                {
                    OnTerminalConnectionChanged(this, args);
                }
            };
            CurrentCoreHelper.OnSmartpointReady += (sender, args) =>
            {
                if (OnSmartpointReady != null)
                {
                    OnSmartpointReady(this, args);
                }
            };

            CurrentCoreHelper.OnWorkareaChanged += (sender, args) =>
            {
                if (OnWorkareaChanged != null)
                {
                    OnWorkareaChanged(this, args);
                }
            };

            CurrentCoreHelper.OnWorkAreaChanging += (sender, args) =>
            {
                if (OnWorkareaChanging != null)
                {
                    OnWorkareaChanging(this, args);
                }
            };

            CurrentCoreHelper.OnUserEmulated += (sender, args) =>
            {
                if (OnUserEmulated != null)
                {
                    OnUserEmulated(this, args);
                }
            };
            CurrentCoreHelper.OnUserSignedOn += (sender, args) =>
            {
                if (OnUserSignedOn != null)
                {
                    OnUserSignedOn(this, args);
                }
            };
            CurrentCoreHelper.OnUserSignedOff += (sender, args) =>
            {
                if (OnUserSignedOff != null)
                {
                    OnUserSignedOff(this, args);
                }
            };
            CurrentCoreHelper.OnSignOnWindowOpening += (sender, args) =>
            {
                if (OnSignOnWindowOpening != null)
                {
                    OnSignOnWindowOpening(this, args);
                }
            };
            CurrentCoreHelper.OnIdle += (sender, args) =>
                {
                    if (OnIdle != null)
                    {
                        OnIdle(this, args);
                    }
                };
            CurrentCoreHelper.OnSendEntryInTE += (sender, args) =>
            {
                if (OnSendEntryInTE != null)
                {
                    OnSendEntryInTE(this, args);
                }
            };
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            CurrentCoreHelper.TerminalCommunication.OnTerminalPreSend += (sender, args) =>
            {
                var handler = OnTerminalPreSend;

                if (handler != null)
                {
                    handler(this, args);
                }
            };

            CurrentCoreHelper.OnReceiveResponseInTE += (sender, args) =>
            {
                var handler = OnReceiveResponseInTE;

                if (handler != null)
                {
                    // This event, and the plugin-command, plugins-loaded, window-creation and
                    // terminal-window relays, pass on the original sender. The other relays pass
                    // this service as the sender.
                    handler(sender, args);
                }
            };

            CurrentCoreHelper.OnInvokePluginCommand += (sender, args) =>
            {
                var handler = OnInvokePluginCommand;

                if (handler != null)
                {
                    handler(sender, args);
                }
            };

            CurrentCoreHelper.OnPluginsLoaded += (sender, args) =>
            {
                var handler = OnPluginsLoaded;

                if (handler != null)
                {
                    handler(sender, args);
                }
            };

            CurrentUIHelper.OnCreateSmartpointWindow += (sender, args) =>
            {
                if (OnCreateSmartpointWindow != null)
                {
                    OnCreateSmartpointWindow(sender, args);
                }
            };

            CurrentPnrHelper.OnBookingFileDisplayed += (sender, args) =>
            {
                if (OnBookingFileDisplayed != null)
                {
                    OnBookingFileDisplayed(this, args);
                }
            };

            CurrentUIHelper.OnTerminalWindowActivated += (sender, args) =>
            {
                if (OnTerminalWindowActivated != null)
                {
                    OnTerminalWindowActivated(sender, args);
                }
            };

            // One instance is reused for every blocker notification. Handlers should read
            // IsEnabled when the event is raised and not keep the object, because the next Enable
            // or Disable call changes it.
            entriesBlockerEventArg = new EntriesBlockerStatusChangedEventArg();
        }

        /// <summary>
        /// fired when terminal connection changed
        /// </summary>
        public event EventHandler<TerminalConnectionChangedArgs> OnTerminalConnectionChanged;

        /// <summary>
        /// Fired when the main form is loaded
        /// </summary>
        public event EventHandler<CoreHelperEventArgs> OnSmartpointReady;


        /// <summary>
        /// event fired when the user changes the workarea among the preferreds in Toolbar
        /// </summary>
        public event EventHandler<CoreHelperEventArgs> OnWorkareaChanged;

        /// <summary>
        /// event fired before workarea is changed, after selecting the user from menu in toolbar
        /// </summary>
        public event EventHandler<CoreHelperEventArgs> OnWorkareaChanging;

        /// <summary>
        /// Fired when an user is emulated
        /// </summary>
        public event EventHandler<CoreHelperEventArgs> OnUserEmulated;

        /// <summary>
        /// Fired when an user sign in
        /// </summary>
        public event EventHandler<CoreHelperEventArgs> OnUserSignedOn;

        /// <summary>
        /// Fired when an user sign off
        /// </summary>
        public event EventHandler<CoreHelperEventArgs> OnUserSignedOff;

        /// <summary>
        /// Fired before the Sign On window shows
        /// </summary>
        public event EventHandler<CoreHelperEventArgs> OnSignOnWindowOpening;

        /// <summary>
        /// Fired when an interstiatial countdown reaches zero.
        /// </summary>
        public event EventHandler<CoreHelperEventArgs> OnIdle;

        /// <summary>
        /// Fired when any command is sent in the TE.Control
        /// </summary>
        public event EventHandler<CoreHelperEventArgs> OnSendEntryInTE;

        /// <summary>
        /// fired before a command is sent to terminal
        /// </summary>
        public event EventHandler<TerminalEventArgs> OnTerminalPreSend;

        /// <summary>
        /// Fired when a command is received after being sent in the TE.Control
        /// </summary>
        public event EventHandler<CoreHelperEventArgs> OnReceiveResponseInTE;

        /// <summary>
        /// Fired each time a command in invoked via InvokePluginCommand (by this or other plugins)
        /// </summary>
        public event EventHandler<InvokePluginCommandEventArgs> OnInvokePluginCommand;

        /// <summary>
        /// Fired when the state of the EntriesBlocker of the SmartPoint change
        /// </summary>
        public event EventHandler<EntriesBlockerStatusChangedEventArg> OnEntriesBlockerStatusChanged;

        /// <summary>
        /// Fired when plugins are loaded
        /// </summary>
        public event EventHandler<CoreHelperEventArgs> OnPluginsLoaded;

        /// <summary>
        /// Fired when you can call CreateNewSmartDialogWindow
        /// </summary>
        public event EventHandler<EventArgs> OnCreateSmartpointWindow;

        /// <summary>
        /// called when BookingFileDisplayed is raised.
        /// </summary>
        public event EventHandler<BookingFileDisplayedEventArgs> OnBookingFileDisplayed;

        /// <summary>
        /// called when smartpointControl is created
        /// </summary>
        public event EventHandler OnSmartpanelControlCreated;

        /// <summary>
        /// called when SmartpointTerminalWindow changed
        /// </summary>
        public event EventHandler<EventArgs> OnTerminalWindowActivated;

        #region GdsCoreService implementation

        /// <summary>
        /// Gets the instance of TerminalCommunicationHelper object that provides the means for communication with the Terminal.
        /// </summary>
        public TerminalCommunicationHelper TerminalCommunication
        {
            get { return CoreHelper.Instance.TerminalCommunication; }
        }

        /// <summary>
        /// Gets the current connection details object.
        /// </summary>
        public Connection CurrentConnection
        {
            // This reads through CurrentTEControl, so it throws if no terminal control is current.
            get { return CurrentUIHelper.CurrentTEControl.Connection; }
        }

        /// <summary>
        /// Gets the current SmartpointWindow.
        /// </summary>
        public ISmartpointWindow CurrentSmartpointWindow
        {
            get
            {
                // SingleOrDefault throws InvalidOperationException if more than one window reports
                // IsActive.
                ISmartpointWindow current =
                    CurrentUIHelper.SmartpointWindows.SingleOrDefault(w => w.IsActive);

                // When no Smartpoint window is active, the current terminal window is returned
                // instead.
                if (current == null)
                {
                    current = CurrentUIHelper.CurrentSmartTerminalWindow;
                }

                return current;
            }
        }

        /// <summary>
        /// Gets the current SmartpointWindow if the current window is not dialog.
        /// </summary>
        public ISmartpointWindow CurrentSmartTerminalWindow
        {
            get { return CurrentUIHelper.CurrentSmartTerminalWindow; }
        }

        /// <summary>
        /// Gets the current SmartpointWindow collection.
        /// </summary>
        public ReadOnlyCollection<ISmartTerminalWindow> SmartTerminalWindows
        {
            get { return CurrentUIHelper.SmartTerminalWindows; }
        }

        /// <summary>
        /// Gets a string containing the name of the default workarea from the connection details
        /// </summary>
        public string CurrentWorkArea
        {
            get { return CurrentUIHelper.CurrentTEControl.Connection.HostUserSettings.CurrentWorkArea; }
        }

        /// <summary>
        /// Gets the current TEControl (terminal output area control).
        /// </summary>
        public TEControl CurrentTEControl
        {
            get { return CurrentUIHelper.CurrentTEControl; }
        }

        /// <summary>
        /// Gets the current SmartpointUserControl.
        /// If is opened a SmartpointWindow it returns this control, otherwise it returns the one that is on the MainForm.
        /// BEWARE: this can return NULL if you're accessing it when the SmartpointWindow has already been closed!!!!
        /// </summary>
        public SmartpointUserControl CurrentSmartpointUserControl
        {
            get { return CurrentUIHelper.CurrentSmartpointUserControl; }
        }

        /// <summary>
        /// Gets the current PnrViewerControl.
        /// If is opened a SmartpointWindow it returns this control, otherwise it returns the one that is on the MainForm.
        /// BEWARE: this can return NULL if you're accessing it when the SmartpointWindow has already been closed!!!!
        /// </summary>
        public PnrViewerControl CurrentPnrViewerControl
        {
            get { return CurrentUIHelper.CurrentPnrViewerControl; }
        }

        /// <summary>
        /// Gets the current tenat helper.
        /// </summary>
        public TenantHelper CurrentTenantHelper
        {
            get { return TenantHelper.Instance; }
        }

        /// <summary>
        /// Gets the pnr assistant menu item.
        /// </summary>
        public MenuItem PnrAssistMenu { get; private set; }

        /// <summary>
        /// Gets the status of the multi window mode.
        /// </summary>
        public bool IsMultiWindowLayout
        {
            get { return CurrentUIHelper.IsMultiWindowLayout; }
        }

        /// <summary>
        /// Gets the base Local AppData folder.
        /// </summary>
        public DirectoryInfo LocalAppDataFolder
        {
            get { return CurrentUIHelper.LocalAppDataFolder; }
        }

        /// <summary>
        /// Gets the UI Helper.
        /// </summary>
        public UIHelper CurrentUIHelper
        {
            get { return UIHelper.Instance; }
        }

        /// <summary>
        /// Gets the Core Helper.
        /// </summary>
        public CoreHelper CurrentCoreHelper
        {
            get { return CoreHelper.Instance; }
        }

        /// <summary>
        /// Gets the agent alerts helper.
        /// </summary>
        public AgentAlertsHelper CurrentAgentAlertsHelper
        {
            get { return AgentAlertsHelper.Instance; }
        }

        /// <summary>
        /// Gets the Pnr helper.
        /// </summary>
        public PnrHelper CurrentPnrHelper
        {
            get { return PnrHelper.Instance; }
        }

        /// <summary>
        /// Raised when the SmartpanelControl has been created.
        /// </summary>
        public void RaiseOnSmartpanelControlCreated()
        {
            if (OnSmartpanelControlCreated != null)
            {
                // A fresh EventArgs is sent each time. Nothing happens when there are no
                // subscribers.
                OnSmartpanelControlCreated(this, new EventArgs());
            }
        }

        /// <summary>
        /// Sends a command in the Terminal Emulator
        /// </summary>
        /// <param name="command">the command string to be sent</param>
        /// <param name="showInTE">true to display the command in the TE [Visible], false [Invisible]</param>
        /// <param name="addToHistory">determines whether to add the entry to the commands history or not</param>
        public void SendCommandInCurrentTE(string command, bool showInTE = true, bool addToHistory = true)
        {
            if (CurrentUIHelper.CurrentTEControl.Connection.ConnectionType.Gds == Gds.ElsavanPro)
            {
                // Elsavan Pro connections only: some characters are rewritten to the terminal's
                // own escape forms before sending. For example "A_B'C" becomes "A*5FB*27C". This
                // happens before ToUpper, and the replacement text is already upper case, so the
                // upper-casing leaves it as it is.
                command = command.Replace("@", "¤").Replace("'", "*27").Replace("_", "*5F");
            }

            // Every command is sent upper case, free text included. For example "*abc" is sent as
            // "*ABC". ToUpper uses the current culture.
            command = command.ToUpper(); 

            // The blocker is switched off just for this send and switched on again once the send,
            // or the APIS wait below, has returned.
            DisableBlockerForBlockedCommands();

            // Checked after upper-casing, so "#apis..." also takes this path. The call does not
            // return until the APIS window has been closed.
            if (command.StartsWith("#APIS"))
            {
                SendCommandAndWaitForTheWindowClosed(command);
            }
            else
            {
                CurrentCoreHelper.SendHostCommand(command, CurrentUIHelper.CurrentTEControl, showInTE, addToHistory);
            }
            EnableBlockerForBlockedCommands();
        }

        /// <summary>
        /// Disables the entries blocker for blockable commands
        /// </summary>
        public void DisableBlockerForBlockedCommands()
        {
            // The shared args are changed before the event is raised, so subscribers see the new
            // state.
            entriesBlockerEventArg.IsEnabled = false;
            if (OnEntriesBlockerStatusChanged != null)
            {
                OnEntriesBlockerStatusChanged(this, entriesBlockerEventArg);
            }
        }

        /// <summary>
        /// Enables the entries blocker for blockable commands
        /// </summary>
        public void EnableBlockerForBlockedCommands()
        {
            entriesBlockerEventArg.IsEnabled = true;
            if (OnEntriesBlockerStatusChanged != null)
            {
                OnEntriesBlockerStatusChanged(this, entriesBlockerEventArg);
            }
        }

        /// <summary>
        /// Adds the command to the terminal command window list
        /// </summary>
        /// <param name="command">the command string to be added</param>
        /// <param name="addToReplayEntries">True if the entry has to be added to the replay command list</param>
        public void AddCommandToCurrentTeHistory(string command, bool addToReplayEntries)
        {
            UIHelper.Instance.CurrentTEControl.AddToCommandHistory(command, addToReplayEntries);
        }

        /// <summary>
        /// Sets a menu in a specified position in the terminal menu header
        /// </summary>
        /// <param name="menu">the menu object containing the itemControls to be added and the Header</param>
        /// <param name="position">the menu position to be added in the terminal menu header</param>
        /// <param name="terminalWindow">terminal window where the menu would be set</param>
        public void SetMenu(MenuItem menu, int position, ISmartTerminalWindow terminalWindow)
        {
            // Any existing menus with the same header are removed first, so calling this again
            // replaces the menu instead of adding a copy.
            var finalMenu = this.RemoveMenuItem(menu.Header, terminalWindow);

            // The position is checked against the count after that removal. A position equal to
            // Count appends, and anything larger throws. A negative position passes this check and
            // is left to Insert.
            if (position > finalMenu.Items.Count)
            {
                throw new IndexOutOfRangeException("Menu items position not exists");
            }

            // A menu with no items is not inserted, so calling this with an empty menu only
            // removes the menu of that header.
            if (menu.Items.Count > 0)
            {
                finalMenu.Items.Insert(position, menu);
            }

            this.PnrAssistMenu = menu;
        }

        /// <summary>
        /// Removes an existing menu from the Terminal menu.
        /// This method does not actually remove the MenuItem from the View. It simply hides the object
        /// by removing it from the SmartTerminalMenu.Items collection and settings Visibility = Collapsed.
        /// </summary>
        /// <param name="menuItemHeader">the menu name to be removed</param>
        /// <param name="terminalWindow">the window that has the menu to be removed</param>
        public SmartTerminalMenu RemoveMenuItem(object menuItemHeader, ISmartTerminalWindow terminalWindow)
        {
            SmartTerminalMenu menuItems = terminalWindow.SmartpointUserControl.SmartTerminalMenu;

            // The matching items are taken from a copy of the list, because removing from Items
            // while enumerating it would throw. Only MenuItem entries are considered.
            var menus = new List<MenuItem>(menuItems.Items.OfType<MenuItem>());

            // Header.Equals is called on each item, so an item with a null Header throws
            // NullReferenceException.
            foreach (var item in menus.Where(i => i.Header.Equals(menuItemHeader)))
            {
                menuItems.Items.Remove(item);
            }

            return menuItems;
        }

        /// <summary>
        /// Displays a message in the terminal
        /// </summary>
        /// <param name="message">the text to be shown in the terminal</param>
        public void SetMessageInCurrentTerminal(string message)
        {
            CurrentUIHelper.ShowMessageInTerminal(message, CurrentUIHelper.CurrentTEControl);
        }

        /// <summary>
        /// Displays a message in the terminal respecting the parameter
        /// </summary>
        /// <param name="message">the text to be shown in the terminal</param>
        /// <param name="addSOM">set to true to add the command number</param>
        public void SetMessageInCurrentTerminal(string message, bool addSOM)
        {
            CurrentUIHelper.ShowMessageInTerminal(message, CurrentUIHelper.CurrentTEControl, addSOM);
        }

        /// <summary>
        /// Return the window you need if it was open by it's name
        /// </summary>
        /// <param name="windowName">smartWindowID</param>
        /// <returns>smartWindowID</returns>
        public ISmartpointWindow GetWindowByName(string windowName)
        {
            // SingleOrDefault throws if two open windows share the ID. It returns null when none
            // matches.
            return this.CurrentUIHelper.SmartpointWindows.SingleOrDefault(w =>
                w.SmartWindowID.Equals(windowName));
        }

        /// <summary>
        /// Sets a paragraph element content in the CurrentTEControl window
        /// </summary>
        /// <param name="content">paragraph object to be sent to CurrentTEControl</param>
        public void SetContentInCurrentTeControl(Paragraph content)
        {
            CurrentUIHelper.SetTerminalContent(this.CurrentUIHelper.CurrentTEControl, content, true);
        }

        /// <summary>
        /// Raises the interstitial, which shows an indeterminate progress bar,
        /// on the Window and disables the TE until the EndInterstitial method is called.
        /// </summary>
        /// <param name="message">the progresss bar message</param>
        public void ShowBusy(string message)
        {
            CurrentUIHelper.StartInterstitial(message, false);
        }

        /// <summary>
        /// Hides the progress bar and re-enables the user INTERFACE.
        /// </summary>
        public void HideBusy()
        {
            CurrentUIHelper.EndInterstitial();
        }

        /// <summary>
        /// Looks at the window and then closes the toggle button that opens the window.
        /// </summary>
        public void CloseToggleButton()
        {
            CurrentUIHelper.CloseToggleButton();
        }

        /// <summary>
        /// Close a window by WindowId.
        /// </summary>
        /// <param name="windowId">the window id to close</param>
        public void CloseWindowByWindowID(string windowId)
        {
            // Only the first window with the ID is closed. An ID with no match does nothing.
            var window = UIHelper.Instance.SmartpointWindows.FirstOrDefault(w => w.SmartWindowID.Equals(windowId));

            if (window != null)
            {
                window.Close();
            }
        }

        /// <summary>
        /// creates a window that has the ability of being minimized
        /// to its toggle button
        /// </summary>
        public ISmartpointWindow CreateMinimizableWindow(ISmartpointWindowCreationOptions options)
        {
            // The window is created first and then configured by the options. AdditionalSetup runs
            // last, so it can override anything ApplyTo set.
            var window = CurrentUIHelper.CreateNewSmartDialogWindow(options.Name);

            options.ApplyTo(window, CurrentUIHelper);

            if (options.AdditionalSetup != null)
            {
                options.AdditionalSetup(window);
            }

            return window;
        }

        public ISmartDialogWindow CreateNewSmartDialogWindow(string windowId)
        {
            var window = UIHelper.Instance.CreateNewSmartDialogWindow(windowId);

            // Dialogs made here are fixed in size, sized to their content and centred on the
            // screen.
            window.ResizeMode = ResizeMode.NoResize;
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            return window;
        }

        public ISmartBrowserWindow CreateNewSmartBrowserWindow(string windowId)
        {
            var window = CurrentUIHelper.CreateNewSmartBrowserWindow(windowId);
            window.NoClose = false;
            // The owner is worked out from the window that contains the current terminal control,
            // so the browser window centres over that window.
            window.Owner = GetOwnerWindow(CurrentUIHelper.GetParentWindow(CurrentTEControl));

            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            return window;
        }

        /// <summary>
        /// creates a new Window and shows it
        /// </summary>
        /// <param name="minimizable">true means "the window can be minimized in a toggle button"</param>
        public void CreateAndShowWindow(
            FrameworkElement content,
            string name,
            string title,
            bool isDialog,
            ISmartpointWindow owner,
            ResizeMode resizeMode = ResizeMode.CanResize,
            bool waitUntilClosed = false,
            bool minimizable = false)
        {
            var windowConfig = new SmartpointWindowCreationOptions
            {
                Content = content,
                Name = name,
                Title = title,
                Owner = owner,
                AdditionalSetup = customizableWindow => { },
                SizableMode = resizeMode
            };

            ISmartpointWindow window = CreateMinimizableWindow(windowConfig);

            ShowWindow(isDialog, waitUntilClosed, window);
        }

        public void ShowWindow(bool isDialog, bool waitUntilClosed, ISmartpointWindow window)
        {
            // A window that is already visible is left as it is. WPF throws if ShowDialog is
            // called on a visible window.
            if (window.IsVisible)
            {
                return;
            }

            if (isDialog)
            {
                // ShowDialog blocks until the window closes. Show returns at once unless
                // waitUntilClosed is set.
                window.ShowDialog();
            }
            else
            {
                window.Show();

                if (waitUntilClosed)
                {
                    Task.Factory.StartNew(() =>
                    {
                        bool isOpened = true;

                        do
                        {
                            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                            {
                                isOpened = window.IsVisible;
                            });

                            System.Threading.Thread.Sleep(1000);
                        }
                        while (isOpened);
                    }).WaitWithPumping();
                }
            }
        }

        /// <summary>
        /// Gets a real WPF Window to be used as an Owner for another Window.
        /// If the ISmartpointWindow passed is a window created with the SmartpointCoreService.CreateMinimizableWindow,
        /// a "proxy Window" is returned. 
        /// </summary>
        public Window GetOwnerWindow(ISmartpointWindow window)
        {
            return CurrentUIHelper.GetOwnerWindow(window);
        }

        /// <summary>
        /// Clears the data within the current TE control, with TE off or on
        /// </summary>
        public void ClearCurrentTEControl()
        {
            this.CurrentUIHelper.CurrentTEControl.ClearScreen();
        }

        /// <summary>
        /// Shows a message in a MessageBox
        /// </summary>
        /// <param name="message">message to be shown</param>
        public void ShowMessageBox(string message)
        {
            CurrentUIHelper.ShowMessageBox(message);
        }

        /// <summary>
        /// Shows a message in a MessageBox
        /// </summary>
        /// <param name="message">message to be shown</param>
        /// <param name="button">button of the MessageBox</param>
        /// <returns>MessageBoxResult</returns>
        public MessageBoxResult ShowMessageBox(string message, MessageBoxButton messageBoxButton)
        {
            return CurrentUIHelper.ShowMessageBox(message, messageBoxButton);
        }

        /// <summary>
        /// Shows a message in a MessageBox
        /// </summary>
        /// <param name="message">message to be shown</param>
        /// <param name="button">button of the MessageBox</param>
        /// <param name="icon">icon of the MessageBox</param>
        /// <returns>MessageBoxResult</returns>
        public MessageBoxResult ShowMessageBox(string message, MessageBoxButton messageBoxButton, MessageBoxImage icon)
        {
            return CurrentUIHelper.ShowMessageBox(message, messageBoxButton, icon);
        }

        /// <summary>
        /// Shows a message in a MessageBox
        /// </summary>
        /// <param name="message">message to be shown</param>
        /// <param name="button">button of the MessageBox</param>
        /// <param name="icon">icon of the MessageBox</param>
        /// <param name="defaultResult">default result</param>
        /// <returns>MessageBoxResult</returns>
        public MessageBoxResult ShowMessageBox(string message, MessageBoxButton messageBoxButton, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return CurrentUIHelper.ShowMessageBox(message, messageBoxButton, icon, defaultResult);
        }

        /// <summary>
        /// Shows a message in a MessageBox
        /// </summary>
        /// <param name="message">message to be shown</param>
        /// <param name="caption">caption of the message</param>
        /// <param name="button">button of the MessageBox</param>
        /// <param name="icon">icon of the MessageBox</param>
        /// <param name="defaultResult">default result</param>
        /// <returns>MessageBoxResult</returns>
        public MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return CurrentUIHelper.ShowMessageBox(message, caption, button, icon, defaultResult);
        }

        public void InvokePluginCommand(string commandName)
        {
            this.InvokePluginCommand(commandName, new Dictionary<string, object>(), null);
        }

        /// <summary>
        /// Invokes a plugin command.
        /// NOTE that the InvokePluginCommandEventArgs.Parameters Dictionary contains a key/value pair 
        /// where the Key is "PluginName" and the Value is the plugin name. This is, basically, for information purposes.
        /// </summary>
        /// <param name="commandName">the command to invoke</param>
        /// <param name="parameters">a key/value pair for the command</param>
        /// <param name="hostPlugin">the <see cref="HostPlugin"/> calling the command</param>
        public void InvokePluginCommand(string commandName, Dictionary<string, Object> parameters, HostPlugin hostPlugin)
        {
            CurrentCoreHelper.InvokePluginCommand(commandName, parameters, hostPlugin);
        }

        /// <summary>
        /// Add a message to the agent alert window.
        /// </summary>
        /// <param name="message">message to be shown</param>
        /// <param name="clearMessagesBefore">true to clear the list, false to add it</param>
        /// <param name="showPopup">opens agent alert window</param>
        public void PushAgentAlertMessage(IMessage message, bool clearMessagesBefore, bool showPopup = false)
        {
            CurrentAgentAlertsHelper.PushMessage(message, clearMessagesBefore, showPopup);
        }

        /// <summary>
        /// Add a message to the agent alert window.
        /// </summary>
        /// <param name="messageCategory">message category</param>
        /// <param name="messageContent">message to be shown</param>
        /// <param name="messageType">type of message</param>
        /// <param name="clearMessagesBefore">true to clear the list, false to add it</param>
        /// <param name="showPopup">opens agent alert window</param>
        public void PushAgentAlertMessage(string messageCategory, string messageContent, MessageTypeEnum messageType, bool clearMessagesBefore, bool showPopup = false)
        {
            // The category is used as both Category and Source.
            var message = new IgnorableMessage
            {
                Category = messageCategory,
                Source = messageCategory,
                SummaryMessage = messageContent,
                ContentType = MessageContentTypeEnum.PlainText,
                MessageType = messageType
            };

            this.PushAgentAlertMessage(message, clearMessagesBefore, showPopup);
        }

        /// <summary>
        /// Removes a message from the Agent Alert window
        /// </summary>
        /// <param name="message">Message to be removed</param>
        public void RemoveAgentAlertMessage(IMessage message)
        {
            // Deleting is skipped when the list is empty. A message that is not an
            // AgentAlertMessage becomes null through the "as" cast.
            if (CurrentAgentAlertsHelper.HasMessages())
            {
                CurrentAgentAlertsHelper.DeleteMessageFromList(message as AgentAlertMessage);
                // Windows are refreshed only if messages remain after the delete.
                if (CurrentAgentAlertsHelper.HasMessages())
                {
                    CurrentAgentAlertsHelper.RefreshAllWindows();
                }
            }
        }

        /// <summary>
        /// Removes all the messages of a specific category of the Agent Alert window
        /// </summary>
        /// <param name="category">Category name</param>
        public void RemoveAgentAlertMessageOfCategory(string category)
        {
            // A null, empty or whitespace category is ignored without doing anything.
            if (!string.IsNullOrWhiteSpace(category) && CurrentAgentAlertsHelper.HasMessages())
            {
                CurrentAgentAlertsHelper.DeleteMessageFromPlugin(category);
            }
        }

        /// <summary>
        /// Enables the Pnr auto refresh function, which attempts to keep the current PNR continously
        /// updated automatically if it changes. Not needed for SmartPoint people.
        /// </summary>
        public void EnablePnrAutoRefresh()
        {
            CurrentPnrHelper.EnableAutoRefresh();
        }

        /// <summary>
        /// Disables the Pnr auto refresh function, which attempts to keep the current PNR continously
        /// updated automatically if it changes. Not needed for SmartPoint people.
        /// </summary>
        public void DisablePnrAutoRefresh()
        {
            CurrentPnrHelper.DisableAutoRefresh();
        }

        /// <summary>
        /// Get all messages of an instance of Exception and its inner exceptions.
        /// </summary>
        /// <param name="exception"> exception object </param>
        /// <returns> string </returns>
        public string GetExceptionMessages(Exception exception)
        {
            // This recurses once per inner exception. For example, outer "A" with inner "B", whose
            // own inner is "C", gives "A\n  - B\n  - C".
            string message = exception.Message;
            if (exception.InnerException != null)
            {
                message = string.Format("{0}\n  - {1}", exception.Message, this.GetExceptionMessages(exception.InnerException));
            }
            return message;
        }

        /// <summary>
        /// Sends a message to the Notifier plugin for display in the R5C.
        /// Note it is up the R5C or any other plugin to provide icons.
        /// </summary>
        /// <param name="source">GUID or other unique ID</param>
        /// <param name="messageType">"Success", "Retrying", or "Error"</param>
        /// <param name="message">descriptive text to appear in a popup</param>
        public void SendToNotifier(string source, string messageType, string message)
        {
            Dictionary<string, object> commandargs = new Dictionary<string, object>
            {
                { "Source", source },
                { "Message", message },
                { "Type", messageType },
                { "TimeStamp", DateTime.Now.ToString(CultureInfo.InvariantCulture) }
            };

            // A new HostPlugin is passed as the caller, so the notification does not come from any
            // particular plugin.
            this.InvokePluginCommand("NOTIFYEVENT", commandargs, new HostPlugin());
        }

        /// <summary>
        /// Checks the content of "Tools" menu in QSmart and QScript if there is a menu of given name
        /// </summary>
        /// <param name="menuName">name of menu</param>
        /// <param name="smartpointUserControl">SmartpointUserControl</param>
        /// <returns>true if there is the menu</returns>
        public bool MenuExistsInToolsMenu(SmartpointUserControl smartpointUserControl, string menuName)
        {
            return CurrentUIHelper.MenuExistsInToolsMenu(smartpointUserControl, menuName);
        }

        /// <summary>
        /// Method to set a Menu Item inside of the Tools Menu for QSmart and QScript.
        /// </summary>
        /// <param name="menuItem">new menu item</param>
        /// <param name="smartpointUserControl">SmartpointUserControl</param>
        /// <returns>true when the added item is a tools sub-menu</returns>
        public bool SetMenuItemInToolsMenu(MenuItem menuItem, SmartpointUserControl smartpointUserControl)
        {
            return CurrentUIHelper.SetMenuItemInToolsMenu(menuItem, smartpointUserControl);
        }

        private void SendCommandAndWaitForTheWindowClosed(string command)
        {
            // The command is always shown in the terminal. DoEvents lets the host process the
            // send, which can open the APIS window, before the polling starts.
            this.CurrentCoreHelper.SendHostCommand(command, this.CurrentUIHelper.CurrentTEControl, true);
            this.CurrentCoreHelper.DoEvents();

            // need to wait for the window closing
            Task.Factory.StartNew(() =>
            {
                bool isApisOpened = true;

                // A do-while runs at least once, so the caller waits at least about one second
                // even if the window never opened.
                do
                {
                    // SmartpointWindows belongs to the UI thread, so it is read through the
                    // Dispatcher. Invoke blocks until the check is done, so isApisOpened is set
                    // before the loop condition tests it.
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        // The window ID is matched ignoring case. Any visible window with that ID
                        // keeps the wait going.
                        isApisOpened = this.CurrentUIHelper.SmartpointWindows.Any(w => w.IsVisible && w.SmartWindowID.Equals("APISMANAGER", StringComparison.InvariantCultureIgnoreCase));
                    });

                    // The window is checked once a second, so the caller returns up to a second
                    // after the window closes.
                    System.Threading.Thread.Sleep(1000);
                }
                while (isApisOpened);
            }).WaitWithPumping();
        }
        #endregion
    }
}
