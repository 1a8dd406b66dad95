/*
 * Adds a queue-count panel to each terminal window and keeps its counts current. Execute only
 * subscribes to host events; the real setup runs when the host reports it is ready. At that point
 * the control collection and connection dictionary are built, and each existing window gets a
 * control, command bindings and a Tools menu item. The polling timer then starts and counts load
 * once. Windows created later and connection changes reuse the same helpers. Every refresh funnels
 * into the three-argument LoadDataQueues, and typed entries are inspected before sending so a few
 * queue commands are handled here instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using System.Windows.Controls;
using Fenvato.Smartpoint.Controls;
using System.Collections.ObjectModel;
using System.Windows.Threading;

namespace Fenvato.Plugins.QueueCount
{
    using System.ComponentModel;

    [SmartPointPlugin(Developer = "Sample Developer", Company = "Example Company, Inc.", Description = "QueueCount", Version = "1.0", Build = "1")]
	public class QueueCount : HostPlugin
	{
        #region Properties

        /// <summary>
        /// Created lazily by LoadOptionsOptionsWindow and reused; its Closing handler hides it
        /// instead of closing, so this one instance lives for the whole session.
        /// </summary>
        private SmartpointWindow optionsWindow;
        private Collection<QueueCountControl> queueCountControlCollection;
        /// <summary>
        /// Maps a connection key to the window's connection and its queue-count controls.
        /// LoadDataQueues and LoadUnconfiguratedQueues both index it by that key, so it must be
        /// built before any refresh runs.
        /// </summary>
        private QueuesConnectionTypeDictionary connectionDictionary;
        /// <summary>
        /// Restarted by ResetTimer with an interval in minutes. Each tick may refresh every
        /// connection's counts.
        /// </summary>
        private System.Timers.Timer pollingTimer;
        /// <summary>
        /// True after the host raises Idle; reset to false when an entry is sent or the options
        /// window opens. While true, timer ticks skip the refresh but keep the timer running.
        /// </summary>
        private bool isIdle;

        #endregion

        #region Execute
        public override void Execute()
        {
            // Both fields stay null here. They are created in HostContainer_SmartpointReady, so no
            // queue loading can happen before the host is ready.
            Tracing.LogInformation("*Queue Count* Initialized.");
            // Store flag in persistent storage to be picked up by Host
            App.HostContainer.StoreValueInGeneralStorage("IsQueueCount", true);

            queueCountControlCollection = null;
            connectionDictionary = null;
            App.HostContainer.SmartpointReady += this.HostContainer_SmartpointReady;
            App.HostContainer.TerminalCommunication.TerminalPreSend += this.TerminalCommunication_TerminalPreSend;
        }

        private void AddQueueConfigurationOptionsToSmartpointToolsMenu(SmartTerminalWindow window)
        {
            // GetTerminalControlFromWindow uses First, which throws rather than returning null
            // when the window has no TEControl.
            var terminal = GetTerminalControlFromWindow(window);
            if (terminal != null)
            {
                var menu = App.UIHelper.GetMenuInContentWindow(terminal);
                if (menu != null)
                {
                    var toolsMenuItem = App.UIHelper.GetToolsMenu(terminal.SmartpointUserControl);

                    // Create Nested MenuItem
                    var mySubMenu = new MenuItem();
                    mySubMenu.Header = TranslationManager.Instance.Translate("QUEUE_OPTIONS_WINDOW_TITLE").ToString();
                    // The menu item itself is passed as sender, so ExecuteSetupQueues can find the
                    // owning window through Window.GetWindow.
                    mySubMenu.Click += (e, q) => { this.ExecuteSetupQueues(mySubMenu, null); };
                    mySubMenu.Style = (Style)window.FindResource("MenuItemStyle");
                    toolsMenuItem.Items.Add(mySubMenu);
                }
            }
        }

        private TEControl GetTerminalControlFromWindow(SmartTerminalWindow window)
        {
            // Walks the window's visual descendants and returns the first TEControl found; throws
            // InvalidOperationException if there is none.
            var terminal = window.Descendants().Where<DependencyObject>((descendant) => descendant is TEControl).First();

            return terminal as TEControl;
        }

        private void LoadOptionsOptionsWindow()
        {
            // Build the window only once; later calls reuse it together with its command bindings.
            if (optionsWindow == null)
            {
                optionsWindow = SmartpointWindow.CreateControl("QueueCount");
                optionsWindow.AllowsTransparency = SettingsHelper.AllowTransparency;
                optionsWindow.ResizeMode = ResizeMode.NoResize;
                optionsWindow.Title = TranslationManager.Instance.Translate("QUEUE_OPTIONS_WINDOW_TITLE").ToString();

                if (App.UIHelper.CurrentTEControl != null)
                {
                    // Starting width follows the active terminal, or the primary screen if none is
                    // active. ExecuteSetupQueues later replaces it with the options control's
                    // width.
                    optionsWindow.Width = App.UIHelper.CurrentTEControl.Width;
                }
                else
                {
                    optionsWindow.Width = SystemParameters.PrimaryScreenWidth;
                }

                // Without this handler, closing would dispose the window and the cached
                // optionsWindow could not be shown again.
                optionsWindow.Closing += this.OptionsWindow_Closing;
                App.UIHelper.RegisterUIElement(optionsWindow);

                // enable window to be docked
                App.UIHelper.EmbedInDesktop(optionsWindow);

                // The options window hosts commands raised from its own content, so reloading
                // counts and enabling polling must be bound here as well as on the terminal
                // windows.
                CommandBinding loadQueues = new CommandBinding(QueueCommand.LoadQueues, this.ExecuteLoadQueues);
                CommandBinding setupTimer = new CommandBinding(QueueCommand.EnableQueuePolling, this.ExecuteLoadTimer);

                optionsWindow.CommandBindings.Add(loadQueues);
                optionsWindow.CommandBindings.Add(setupTimer);
            }
        }

        private void ExecuteLoadQueues(object sender, ExecutedRoutedEventArgs e)
        {
            this.LoadDataQueues();
        }

        private void ExecuteQCA(object sender, ExecutedRoutedEventArgs e)
        {
            // Sender is the terminal window when the QCA command is bound there, but the plugin
            // itself when TerminalPreSend calls this, so the current TEControl is the fallback.
            SmartTerminalWindow window = sender as SmartTerminalWindow;
            TEControl terminalControl = null;

            if (window != null)
            {
                window.Focus();
                terminalControl = this.GetTerminalControlFromWindow(window);

                App.UIHelper.EnsureTEControlIsVisible(terminalControl);
            }
            else
            {
                terminalControl = App.UIHelper.CurrentTEControl;
            }

            // The queue-count screen is shown first, then filled for the chosen terminal from the
            // shared connection dictionary.
            Helper.LoadQueueCountScreen(terminalControl);
            Helper.LoadDataQueues(this.connectionDictionary, terminalControl);
        }

        private void ExecuteSetupQueues(object sender, ExecutedRoutedEventArgs e)
        {
            this.LoadOptionsOptionsWindow();
            // Sender must be a UIElement inside a SmartTerminalWindow, either the Tools menu item
            // or a command source in that window.
            SmartTerminalWindow window = Window.GetWindow((UIElement)sender) as SmartTerminalWindow;

            // The configuration key comes from the window's connection, so the options dialog
            // edits the settings for that connection only.
            string key = Helper.GetConnectionConfigurationKey(this.GetTerminalControlFromWindow(window).Connection);
            OptionsDialogControl control = new OptionsDialogControl(key);
            optionsWindow.Content = control;
            optionsWindow.Width = control.Width;
            optionsWindow.SizeToContent = SizeToContent.Height;
            optionsWindow.Owner = window;
            optionsWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            optionsWindow.Show();
            // HideFooter is called after Show, once the window has its visual content.
            optionsWindow.HideFooter();

            // Opening the options counts as user activity, so the next timer tick refreshes again.
            this.isIdle = false;
        }

        private void ExecuteLoadTimer(object sender, ExecutedRoutedEventArgs e)
        {
            int minutes = 0;

            // For example, a parameter of "10" parses to 10 and sets a 600000 ms interval. Null,
            // "0", a negative number or non-numeric text stops polling instead.
            if (e.Parameter != null
                && int.TryParse(e.Parameter.ToString(), out minutes)
                && minutes > 0)
            {
                this.ResetTimer(minutes);
            }
            else
            {
                this.pollingTimer.Stop();
            }
        }

        private void InitializeTimer()
        {
            this.pollingTimer = new System.Timers.Timer();
            this.pollingTimer.Elapsed += this.OnPollingTimedEvent;

            // The timer object is always created, but it runs only when the saved settings enable
            // polling. It also stays available for ExecuteLoadTimer to start later.
            Settings settings = Helper.GetUserSettings();

            if (settings.EnableQueueCountPolling) // if false the end user has not enabled polling
            {
                this.ResetTimer(settings.Minutes);
            }
        }

        private void ResetTimer(int minutes)
        {
            // Minutes become milliseconds: 5 minutes gives 5 × 60 × 1000 = 300000.
            double totalMilliseconds = minutes * 60 * 1000;

            this.pollingTimer.Interval = totalMilliseconds;
            this.pollingTimer.Start();
        }

        private void OnPollingTimedEvent(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Elapsed runs on a thread-pool thread. Stopping first keeps a slow refresh from
            // overlapping the next tick, and the restart below starts a new full interval.
            this.pollingTimer.Stop();

            if (!this.isIdle)
            {
                try
                {
                    Dispatcher dispatcher = App.UIHelper.CurrentTEControl.Dispatcher;
                    // Invoke runs the refresh synchronously on the terminal's UI thread, since the
                    // queue controls can only be touched there.
                    dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() => this.LoadDataQueues()));
                }
                catch (Exception ex)
                {
                    Tracing.LogError(ex, ex.ToString());
                    App.UIHelper.ShowMessageDialog(ex.Message);
                }
            }

            this.pollingTimer.Start();
        }

        private bool CheckQLDCommand(string command, out string queueNumber)
        {
            bool result = false;
            queueNumber = string.Empty;

            // Matches the whole entry "QLD/" followed by one or two digits. "QLD/7" yields "7" and
            // "QLD/07" yields "07", while "QLD/123" and "QLD/" fail. Entries arrive uppercased
            // from TerminalPreSend.
            string regularExpressionPattern = @"^QLD/([0-9]{1,2})$";

            System.Text.RegularExpressions.Regex regularExpression = new System.Text.RegularExpressions.Regex(regularExpressionPattern, System.Text.RegularExpressions.RegexOptions.Compiled);

            System.Text.RegularExpressions.Match regularExpressionMatch = regularExpression.Match(command);

            if (regularExpressionMatch.Success)
            {
                queueNumber = regularExpressionMatch.Groups[1].Captures[0].Value;
                result = true;
            }

            return result;
        }

        private void LoadDataQueues()
        {
            Settings userSettings = Helper.GetUserSettings();

            // Refreshes every known connection. Entries with a null or empty key are skipped.
            foreach (string key in this.connectionDictionary.Keys)
            {
                if (!String.IsNullOrEmpty(key))
                {
                    Connection connection = this.connectionDictionary[key].Connection;
                    this.LoadDataQueues(userSettings, connection, key);
                }
            }
        }

        private void LoadDataQueues(SmartTerminalWindow window)
        {
            Settings userSettings = Helper.GetUserSettings();
            Connection connection = Helper.GetWindowConnection(window);
            // The connection type id is the key into connectionDictionary, while the configuration
            // key for settings is computed separately in the overload below.
            string key = connection.ConnectionType.Id;

            this.LoadDataQueues(userSettings, connection, key);
        }

        private void LoadDataQueues(Settings userSettings, Connection connection, string key)
        {
            // The cast assumes every connection uses a ElsavanFactory. Any other factory type
            // throws InvalidCastException.
            Fenvato.TravelData.Factory.ElsavanFactory elsavanFactory =
                (Fenvato.TravelData.Factory.ElsavanFactory)connection.CommunicationFactory;

            // Two keys are in play: connectionKey selects the saved settings, and key selects the
            // controls in connectionDictionary.
            string connectionKey = Helper.GetConnectionConfigurationKey(connection);

            if (userSettings.ConnectionSettings != null
                && userSettings.ConnectionSettings.ContainsKey(connectionKey))
            {
                try
                {
                    // The listed desktop exceptions reset the controls to the unconfigured
                    // display. Any other exception is logged and shown in a dialog, and the
                    // controls keep their previous values.
                    this.LoadConfiguratedQueues(userSettings.ConnectionSettings[connectionKey], key, elsavanFactory, connectionKey);
                }
                catch (Fenvato.TravelData.DesktopUserNotSignedOnException)
                {
                    LoadUnconfiguratedQueues(key); // unsigned on, show red msg                            
                }
                catch (Fenvato.TravelData.DesktopGeneralException)
                {
                    LoadUnconfiguratedQueues(key); // other errors to the end user                            
                }
                catch (Fenvato.TravelData.DesktopKeyboardLockedException)
                {
                    LoadUnconfiguratedQueues(key); // other errors to the end user                            
                }
                catch (Fenvato.TravelData.DesktopInvalidXmlOrVersionException)
                {
                    LoadUnconfiguratedQueues(key); // other errors to the end user                            
                }
                catch (Fenvato.TravelData.DesktopResponseNullException)
                {
                    LoadUnconfiguratedQueues(key); // other errors to the end user                            
                }
                catch (Exception ex)
                {
                    Tracing.LogError(ex, ex.ToString());
                    App.UIHelper.ShowMessageDialog(ex.Message);
                }
            }
            else
            {
                LoadUnconfiguratedQueues(key); // show queues with ? as value
            }
        }

        private void LoadUnconfiguratedQueues(string key)
        {
            // Every non-null control for the key is cleared and relabelled, and its error text is
            // emptied.
            foreach (QueueCountControl queueControl in this.connectionDictionary[key].ListQueues)
            {
                if (queueControl != null)
                {
                    queueControl.EmptyQueuesLabels();
                    queueControl.LoadQueuesLabels();
                    queueControl.LoadErrorMessage(String.Empty);
                    queueControl.RunPollingNotificationAnimations();
                }
            }
        }

        private void LoadConfiguratedQueues(ConnectionSetting settings, string key, Fenvato.TravelData.Factory.ElsavanFactory factory, string configurationKey)
        {
            string errorMessage;
            Fenvato.TravelData.QueueItem queue1 = null;
            Fenvato.TravelData.QueueItem queue2 = null;
            Fenvato.TravelData.QueueItem queue3 = null;

            try
            {
                // Helper.LoadQueues fills the three queue items and an error message. Any
                // exception passes to the caller, which decides how the controls are reset.
                Helper.LoadQueues(factory, settings, out queue1, out queue2, out queue3, out errorMessage);
            }
            catch (Fenvato.TravelData.DesktopUserNotSignedOnException)
            {
                // repass throw to method up the stack to show red msg
                throw;
            }
            catch (Exception)
            {
                // other errors to the end user
                throw;
            }


            foreach (QueueCountControl queueControl in this.connectionDictionary[key].ListQueues)
            {
                if (queueControl != null)
                {
                    // Counts are applied before labels are reloaded, and the error message
                    // returned by LoadQueues is shown even when it is set alongside counts.
                    queueControl.LoadQueuesPNRCounts(settings, queue1, queue2, queue3);
                    queueControl.LoadQueuesLabels();

                    queueControl.LoadErrorMessage(errorMessage);
                    queueControl.RunPollingNotificationAnimations();
                }
            }
        }

        private bool ContainsQueueCountControl(StackPanel panel)
        {
            // True when at least one child of the panel is a QueueCountControl. AddControl uses
            // this to avoid a second control when a window is processed both at startup and on
            // creation.
            var children = from child in panel.Children.Cast<object>() where child is QueueCountControl select child;

            return children.ToList().Count > 0;
        }
        #endregion

        #region EventHandler

        private void HostContainer_SmartpointReady(object sender, HostContainerEventArgs e)
        {
            // These handlers are attached only once the host is ready, so idle tracking and
            // new-window handling start here rather than in Execute.
            App.HostContainer.Idle += this.HostContainer_Idle;
            App.HostContainer.OnSendEntryInTE += this.HostContainer_OnSendEntryInTE;
            App.UIHelper.CreateSmartpointWindow += this.UIHelper_CreateSmartpointWindow;

            try
            {
                this.queueCountControlCollection = new Collection<QueueCountControl>();
                this.connectionDictionary = new QueuesConnectionTypeDictionary();

                // Covers windows already open at ready time; windows opened later go through
                // UIHelper_CreateSmartpointWindow.
                foreach (SmartTerminalWindow window in App.UIHelper.GetTerminalWindows())
                {
                    this.AddControl(window);
                    this.AddBindings(window);

                    this.AddQueueConfigurationOptionsToSmartpointToolsMenu(window);
                }

                this.InitializeTimer();
                this.LoadDataQueues();
            }
            catch (Fenvato.TravelData.DesktopUserNotSignedOnException)
            {
                // A sign-on failure during the first load opens the sign-on dialog modally. Setup
                // steps after the failing call in the try block are skipped.
                SignOnWindow signOnWindow = new SignOnWindow();
                signOnWindow.ShowDialog();
            }
            finally
            {
                // Subscribed in finally so connection changes are still tracked even when startup
                // ends in a sign-on failure.
                App.UIHelper.TerminalConnectionChanged += this.UIHelper_TerminalConnectionChanged;
            }
        }

        private void HostContainer_Idle(object sender, HostContainerEventArgs e)
        {
            this.isIdle = true;
        }

        private void HostContainer_OnSendEntryInTE(object sender, HostContainerEventArgs e)
        {
            this.isIdle = false;
        }

        private void UIHelper_CreateSmartpointWindow(object sender, EventArgs e)
        {
            try
            {
                SmartTerminalWindow window = sender as SmartTerminalWindow;

                if (window != null)
                {
                    this.AddControl(window);
                    this.AddBindings(window);

                    this.AddQueueConfigurationOptionsToSmartpointToolsMenu(window);
                }
            }
            catch (Fenvato.TravelData.DesktopUserNotSignedOnException)
            {
                SignOnWindow signOnWindow = new SignOnWindow();
                signOnWindow.ShowDialog();
            }
        }

        private void AddBindings(SmartTerminalWindow window)
        {
            CommandBinding loadQueues = new CommandBinding(QueueCommand.LoadQueues, this.ExecuteLoadQueues);

            CommandBinding setupQueues = new CommandBinding(QueueCommand.SetupQueues, this.ExecuteSetupQueues);

            CommandBinding qca = new CommandBinding(QueueCommand.QCA, this.ExecuteQCA);

            window.CommandBindings.Add(loadQueues);
            window.CommandBindings.Add(setupQueues);
            window.CommandBindings.Add(qca);
        }

        /// <summary>
        /// A window without a CustomBottomPanel gets no control and has no entry in
        /// connectionDictionary.
        /// </summary>
        private void AddControl(SmartTerminalWindow window)
        {
            StackPanel panel = window.CustomBottomPanel;

            if (panel != null && !this.ContainsQueueCountControl(panel))
            {
                QueueCountControl queueCountControl = new QueueCountControl();

                // Inserted at index 0 so the queue counts appear first in the bottom panel.
                panel.Children.Insert(0, queueCountControl);

                this.queueCountControlCollection.Add(queueCountControl);
                // The dictionary entry links this control to the window's connection, so later
                // refreshes for that connection reach it.
                this.connectionDictionary.AddQueueCountControl(window, queueCountControl);

                window.Refresh();
            }
        }

        private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
        {
            // Uppercasing makes the checks case-insensitive, so "qca" and "qld/5" are handled like
            // "QCA" and "QLD/5".
            string command = e.TerminalEntry.ToUpper();

            if (this.CheckQCACommand(command, Fenvato.TravelData.Helpers.Extensions.ToCode(e.Connection.ConnectionType.Gds)))
            {
                // The entry is blanked and marked handled so the intercepted command is processed
                // here rather than as a normal entry.
                e.TerminalEntry = String.Empty;
                e.Handled = true;
                this.ExecuteQCA(this, null);
            }
            else if (command.Equals("QXI"))
            {
                // "QXI" only switches the controls visible. The entry is neither blanked nor
                // marked handled, so it continues as typed.
                Helper.SwitchControls(Visibility.Visible);
            }
            else
            {
                string queueNumber;
                bool result = this.CheckQLDCommand(command, out queueNumber);

                if (result)
                {
                    e.TerminalEntry = String.Empty;
                    e.Handled = true;
                    // The regex guarantees one or two digits, so this parse cannot fail and the
                    // queue number is 0 to 99.
                    int queue = int.Parse(queueNumber);
                    string pcc = Helper.GetCurrentPCCName();
                    QueueListScreen queueListScreen = Helper.GetQueueListScreen(queue, pcc, null, true);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, queueListScreen, true);
                }
            }
        }

        private bool CheckQCACommand(string command, string gdsCode)
        {
            bool result = false;

            // Only two GDS codes are recognized: "1G" expects "QCA" and "1V" expects "QC/ALL". Any
            // other code never matches.
            switch (gdsCode)
            {
                case "1G": result = command.Equals("QCA"); break;
                case "1V": result = command.Equals("QC/ALL"); break;
            }

            return result;
        }

        private void UIHelper_TerminalConnectionChanged(object sender, TerminalConnectionChangedArgs e)
        {
            SmartTerminalWindow window = sender as SmartTerminalWindow;
            
            if (window != null)
            {
                // The dictionary is updated for the new connection first, so the reload below
                // finds the controls under the new connection type id.
                this.connectionDictionary.WindowConnectionModified(window);
                this.LoadDataQueues(window);
            }
        }

        private void OptionsWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SmartpointWindow window = sender as SmartpointWindow;

            if (window != null)
            {
                window.Hide();
                window.Owner = null;
            }

            // Cancelling keeps the cached optionsWindow alive for the next time it is opened, and
            // clearing Owner detaches it from the terminal window while hidden.
            e.Cancel = true;
        }
        #endregion
    }
}
