/*
 * Starts and runs the WPF application, then serves as the single entry point for commands sent by
 * other processes. OnStartup opens the named-pipe listener, starts the memory and idle timers,
 * makes sure the travel data database is in place, and merges the generic, theme and language
 * resource dictionaries. It then checks the desktop environment and loads the keyboard mappings
 * before reading the window layout XML, because each window's KeyboardMapping attribute is
 * resolved against the mappings already stored on HostContainer. RetrieveWindowSettings builds,
 * shows and embeds every terminal window; the first such window to render loads the plugins and
 * creates the host connection. Command-line arguments and pipe messages share one grammar of the
 * form ENTRY=, BROWSER= and ACTION=, and all of them act on the static HostContainer, UIHelper and
 * window dictionary.
 */
namespace Fenvato.Smartpoint
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Xml;
    using Fenvato.CrypticConverter;
    using Fenvato.DesktopHelper;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.TravelData;
    using Application = System.Windows.Application;
    using MessageBox = System.Windows.MessageBox;

    /// <summary>
    /// Implements App startup and all event handlers outside of main window.
    /// </summary>
    public class App : Application
    {
        /// <summary>
        /// The name of the pipe used to receive messages from other processes.
        /// </summary>
        public const string PIPE_NAME = @"\\.\pipe\SmartPointPipe";

        #region Private Instance Variables

        /// <summary>
        /// Boolean value determines whether the application plugins were loaded or not.
        /// </summary>
        private bool pluginsAlreadyLoaded = false;

        /// <summary>
        /// The path to the executing assembly.
        /// </summary>
        private string AppPath = AppDomain.CurrentDomain.BaseDirectory;
        #endregion

        #region Public Static Variables

        /// <summary>
        /// All Smartpoint windows keyed by their name.
        /// </summary>
        internal static Dictionary<string, SmartpointWindow> _smartpointWindows = new Dictionary<string, SmartpointWindow>();
        
        /// <summary>
        /// Container class to manage the entire application.
        /// </summary>
        public static HostContainerClass HostContainer = new HostContainerClass();
        
        /// <summary>
        /// Container class for the UI management of the application.
        /// </summary>
        public static UIHelperClass UIHelper = new UIHelperClass();
        #endregion

        #region Public Testing functions

        /// <summary>
        /// Used for Testing only
        /// </summary>
        public void TestRub()
        {
            // Run starts the dispatcher loop and raises Startup, which reaches OnStartup below. It
            // blocks until the application shuts down.
            this.Run();
        }
        #endregion

        /// <summary>
        /// Gets a read only list of all the registered Smartpoint windows.
        /// </summary>
        public static ReadOnlyCollection<SmartpointWindow> SmartpointWindows
        {
            // Builds a new snapshot on every read, so callers cannot change the dictionary through
            // it, and each access costs one pass over all registered windows.
            get
            {
                var windows = new List<SmartpointWindow>();
                // Entries with a null value are skipped, so the returned count can be smaller than
                // the dictionary's count. The order follows the dictionary's enumeration.
                foreach (SmartpointWindow window in _smartpointWindows.Values)
                {
                    if (window != null)
                    {
                        windows.Add(window);
                    }
                }

                return windows.AsReadOnly();
            }
        }

        /// <summary>
        /// Adds a Smartpoint window to the collection. A window whose name is already registered is ignored.
        /// </summary>
        /// <param name="_spw">The window to add.</param>
        internal static void AddSmartpointWindowInCollection(SmartpointWindow _spw)
        {
            // Dictionary.Add throws ArgumentException when the key is already present, and the
            // ArgumentNullException for a null Name derives from it. Both are swallowed, so the
            // first window registered under a name stays and later ones are never listed. A null
            // window still throws NullReferenceException, which is not caught here.
            try
            {
                _smartpointWindows.Add(_spw.Name, _spw);
            }
            catch (ArgumentException)
            {
            }
        }

        /// <summary>
        /// Performs application set up at application start. Looks at the app config and command line to decide what to do.
        /// </summary>
        /// <param name="e">The StartUp arguments.</param>
        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            // The listener is opened before any UI exists. Messages can therefore arrive while
            // startup is still running, and the handler reads UIHelper.CurrentTEControl when a
            // message arrives.
            StartCommunicationPipe();

            // Find out what the graphics capabilities of the current machine are and log it to have some information at hand in case someone gets in touch with a report of rendering errors
            int rt = RenderCapability.Tier >> 16;
            // WPF keeps the rendering tier in the high-order word of RenderCapability.Tier, so the
            // shift by 16 leaves a value of 0, 1 or 2.
            Tracing.LogInformation(string.Format("Rendering Tier is {0}", rt.ToString()));

            // Log current application path for possible verification purposes.
            Directory.SetCurrentDirectory(AppPath);
            // The current directory is set to the install folder so that relative paths resolve
            // there. LoadPlugins later builds the plugin path from Directory.GetCurrentDirectory,
            // so this step must run first.
            Tracing.LogVerbose("Application directory is " + AppPath);

            // Runs before any window is built so that HostContainer.TravelDataDatabaseFile is set
            // by the time plugins or connections need it. A failed copy requests shutdown from
            // inside CopyFile.
            CheckForTravelDataFile();

            //Get the memory management settings from the local settings file
            double IntervalToFlushMemory = Fenvato.Smartpoint.Properties.Settings.Default.IntervalFlushMemory;
            // The setting is in minutes, and zero or a negative value leaves the timer off. For
            // example, 30 trims the working set every 30 minutes.
            if (IntervalToFlushMemory > 0)
            {
                var memoryTimer = new System.Windows.Threading.DispatcherTimer();
                memoryTimer.Interval = TimeSpan.FromMinutes(IntervalToFlushMemory);
                memoryTimer.Tick += (c, d) =>
                {
                    // Passing -1 for both sizes to SetProcessWorkingSetSize asks Windows to trim
                    // the process working set. DispatcherTimer ticks run on the UI thread.
                    Win32API.SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
                    Tracing.LogInformation("SetProcessWorkingSetSize invoked.");
                };
                memoryTimer.Start();
            }

            // Start a timer to check we are idle.
            var idleTimer = new System.Windows.Threading.DispatcherTimer();
            // Checks once a minute, so the idle event can fire up to about a minute after the
            // threshold is reached.
            idleTimer.Interval = TimeSpan.FromMinutes(1);
            idleTimer.Tick += (c, d) =>
            {
                var timeToCheck = HostContainerClass.LastTerminalCommandTime;

                // Worked example: with IdleTimer set to 10 and the last terminal command at 09:00,
                // the tick at 09:10 measures 10 minutes, passes the >= test and triggers idle.
                var timeSinceEntered = DateTime.Now.Subtract(HostContainerClass.LastTerminalCommandTime);
                if (timeSinceEntered.TotalMinutes >= Fenvato.Smartpoint.Properties.Settings.Default.IdleTimer)
                {
                    // IdleTriggered makes TriggerIdle fire only once per idle period. The timer
                    // stays quiet until something clears the flag again.
                    if (!HostContainerClass.IdleTriggered)
                    {
                        HostContainer.TriggerIdle();
                        Tracing.LogInformation("Idle Event triggered!");
                        HostContainerClass.IdleTriggered = true;
                    }
                }
            };
            idleTimer.Start();

            Tracing.LogVerbose("Initialize resource dictionaries...");

            // First we add a reference to a resource dictionary containing all the generic useful controls and commands
            // Added from within the solution. This is not replaceable by the customer
            var genericResourceDictionary = new ResourceDictionary();
            // The generic dictionary is merged first. Dictionaries merged later take precedence
            // for duplicate keys, so the theme file below can override its brushes and styles.
            genericResourceDictionary.Source = new Uri("pack://application:,,,/Fenvato.Smartpoint;Component/Themes/Generic.xaml");
            Current.Resources.MergedDictionaries.Add(genericResourceDictionary);

            // Then we add a reference to the color theme resource dictionary.
            // This file can be place in a different path since the user may want to replace it with a customized version
            // for their own purposes
            var themesResourceDictionary = new ResourceDictionary();
            // An empty setting falls back to Default_Theme.xaml. The file is looked up in the
            // Themes folder under the install directory, not inside the assembly.
            string themeFile = Fenvato.Smartpoint.Properties.Settings.Default.DefaultTEColors;
            if (string.IsNullOrEmpty(themeFile))
            {
                themeFile = "Default_Theme.xaml";
            }

            // BaseDirectory already ends with a separator, and FileInfo normalises the mixed
            // separators. FullName then gives the absolute path that the file Uri needs.
            string fullThemePath = AppDomain.CurrentDomain.BaseDirectory + "/Themes/" + themeFile;
            FileInfo themeFileInfo = new FileInfo(fullThemePath);
            // A missing custom theme falls back to the default theme file. Only when that file is
            // missing too does startup end.
            if (themeFileInfo.Exists)
            {
                themesResourceDictionary.Source = new Uri(themeFileInfo.FullName);
                Current.Resources.MergedDictionaries.Add(themesResourceDictionary);
            }
            else
            {
                Tracing.LogVerbose(string.Format("The file {0} was not found and it's essential to run Smartpoint properly. It will default to Default_Theme.xaml", themeFileInfo.FullName));
                fullThemePath = AppDomain.CurrentDomain.BaseDirectory + "/Themes/Default_Theme.xaml";
                themeFileInfo = new FileInfo(fullThemePath);
                if (themeFileInfo.Exists)
                {
                    themesResourceDictionary.Source = new Uri(themeFileInfo.FullName);
                    Current.Resources.MergedDictionaries.Add(themesResourceDictionary);
                }
                else
                {
                    ShowMessageDialog(string.Format("File {0} does not exist. Smartpoint will close now.", themeFileInfo.FullName));
                    // ShowDialogAtShutdown is set to false before shutting down, so shutdown
                    // handling that reads this property does not show its own dialog after the one
                    // just displayed.
                    Current.Properties["ShowDialogAtShutdown"] = false;
                    Current.Shutdown();
                }
            }

            Tracing.LogVerbose("Method App OnStartup method called at: " + DateTime.Now.ToLongTimeString());

            // base.OnStartup raises the Startup event. It is called after the themes are merged,
            // so Startup handlers already see those resources.
            base.OnStartup(e);

            var languageResourceDictionary = new ResourceDictionary();
            // Only the en-GB string dictionary is merged. The translation provider is installed
            // right after it, so Translate calls further down, such as NO_GD_OPENED, can resolve
            // keys from it.
            languageResourceDictionary.Source = new Uri("pack://application:,,,/Fenvato.Smartpoint;Component/Languages/StringResources.en-GB.xaml");
            Current.Resources.MergedDictionaries.Add(languageResourceDictionary);
            TranslationManager.Instance.TranslationProvider = new Common.ResourceDictionaryTranslationProvider();

            // Logs the CapsLock flag kept in application Properties. The stored value is unboxed
            // as a bool.
            if (Current.Properties.Count > 0)
            {
                Tracing.LogVerbose("Initial state of the Capslock was : " + (bool)Current.Properties["CapsLock"]);
            }

            Tracing.LogVerbose("Detecting Desktop setup...");

            // We check if we are running in GD, and if there's a current open GD window, or otherwise close the program
            if (HostContainer.GetCurrentDesktopEnvironment == HostContainerClass.DesktopType.GD)
            {
                // For the GD desktop type, the main handle returned by ElsavanDesktop must be
                // non-zero. A zero handle shows a translated message, shuts down and returns
                // before any window is created.
                Tracing.LogVerbose("Application configured to run on Elsavan Desktop.");
                ElsavanDesktop gd = new ElsavanDesktop();
                int mdiAreaHandleCheck = gd.GetMainHandle();
                if (mdiAreaHandleCheck == 0)
                {
                    Tracing.LogVerbose("Error with Desktop setup...");
                    ShowMessageDialog(TranslationManager.Instance.Translate("NO_GD_OPENED").ToString());
                    Current.Shutdown();
                    return;
                }
            }

            Tracing.LogVerbose("Attempting to load keyboard mappings...");
            // KeyboardMappings.xml is optional. Without it,
            // HostContainer.AvailableKeyboardMappings is never filled here, and windows whose
            // layout names a mapping get whatever GetKeyboardMapping returns for that name.
            FileInfo keyboardFileInfo = new FileInfo(AppPath + "\\KeyboardMappings.xml");
            if (keyboardFileInfo.Exists)
            {
                LoadKeyboardMappings(keyboardFileInfo);
            }
            else
            {
                Tracing.LogVerbose("Keyboard mappings XML file does not exist...");
            }

            Tracing.LogVerbose("Trying to load window settings...");
            // The user's saved layout wins. Otherwise the DefaultWindowLocation.xml shipped beside
            // the executable is used, and if that is missing too, startup ends. The template name
            // from settings picks which windowTemplate element is read.
            if (UIHelper.WindowSettingsFile.Exists)
            {
                Tracing.LogVerbose("Custom Window Settings file exists!");
                RetrieveWindowSettings(UIHelper.WindowSettingsFile, Fenvato.Smartpoint.Properties.Settings.Default.WindowLayoutTemplate);
            }
            else
            {
                // user has not yet setup his/her own settings, we will use the default one for now
                FileInfo fInfo = new FileInfo(AppPath + "\\DefaultWindowLocation.xml");
                // The popup below only appears on this path, meaning the user has no saved layout
                // of their own. The number 15 is passed to ShowPopup as given.
                Tracing.LogVerbose("Defaulting to " + fInfo.FullName);
                if (fInfo.Exists == false)
                {
                    Tracing.LogVerbose("Critical Error.  No File Exists: " + fInfo.FullName);
                    ShowMessageDialog("Missing critical file: " + fInfo.FullName);
                    Application.Current.Shutdown();
                    
                }
                else
                {
                    this.RetrieveWindowSettings(fInfo, Fenvato.Smartpoint.Properties.Settings.Default.WindowLayoutTemplate);
                    UIHelper.ShowPopup("You can set your window positions and store them from the Application Menu", 15);
                }
            }

            Tracing.LogVerbose("Method App OnStartup method completed at: " + DateTime.Now.ToLongTimeString());

            // The ready event is raised only if something has subscribed to it, after every window
            // from the layout has been created.
            if (HostContainer.AnySmartpointReadySubscriber)
            {
                HostContainer.TriggerSmartrunReadyEvent();
            }

            //Check all Smartpoint windows are at a good location
            if (!Fenvato.Smartpoint.Properties.Settings.Default.AllowSavingWindowsOutsideScreens)
            {
                // Runs only when the settings forbid windows outside the screens. The user is
                // asked before the positions are reset, and answering No keeps them as they are.
                if (!UIHelper.CheckSmartpointWindowsPossitionsCorrect())
                {
                    if (MessageBoxResult.Yes == MessageBox.Show("One or more of your windows are outside of the visible area.\nDo you want to reset your window positions to the factory default settings?",
                                                 "SmartPoint", MessageBoxButton.YesNo, MessageBoxImage.Question))
                    {
                        HostContainer.DoRevertToFactoryDefault();
                    }
                }
            }

            // Finally we set focus on the current terminal
            var terminalWindow = SmartpointWindows.OfType<SmartTerminalWindow>();
            // Focus is set only when exactly one terminal window is registered. With several
            // windows, none is activated here.
            if (terminalWindow != null && terminalWindow.Count() == 1)
            {
                SmartpointWindow window = terminalWindow.First();
                window.Activate();
                // Focus goes first to the TEControl and then to its TerminalRTB in the same focus
                // scope, so the text box is what holds logical focus at the end.
                var teControl = window.FindChildren<TEControl>();
                if (teControl != null && teControl.Count() > 0)
                {
                    TEControl firstControl = teControl.First();
                    if (firstControl != null)
                    {
                        FocusManager.SetFocusedElement(window, firstControl);
                        FocusManager.SetFocusedElement(window, firstControl.TerminalRTB);
                    }
                }
            }

            // Only the first argument is read, and it is trimmed. Any later arguments are ignored.
            string command = e.Args.Length > 0 ? e.Args[0].Trim() : string.Empty;
            // ENTRY= is 6 characters long, so the length test requires a non-empty payload. For
            // example, ENTRY=A1;B2 yields the lines A1 and B2, which are sent in that order to the
            // current terminal.
            if (command.StartsWith("ENTRY=", StringComparison.OrdinalIgnoreCase) && command.Length > 6)
            {
                string[] terminalLines = GetTerminalEntries(command.Substring(6));
                foreach (var line in terminalLines)
                {
                    HostContainer.SendHostCommand(line, UIHelper.CurrentTEControl, true);
                }
            }
            else if (command.StartsWith("BROWSER=", StringComparison.OrdinalIgnoreCase) && command.Length > 8)
            {
                // BROWSER= is 8 characters long. The remaining text is still percent-encoded, and
                // LaunchWebBrowser decodes it.
                string url = command.Substring(8);
                LaunchWebBrowser(url);
            }
        }

        #region Start Native Communication

        private void StartCommunicationPipe()
        {
            // Smartpoint as a server. Sets the OpenChannelProxy to be used when a new connection is made.
            var proxy = new PipeProxy();
            // The proxy raises RecivedMessage for every message the server receives. The handler
            // sends all UI work through a dispatcher, so it works whichever thread raises the
            // event.
            proxy.RecivedMessage += pipeProxy_RecivedMessage;
            var server = new PipeServer { PipeName = PIPE_NAME, PipeProxy = proxy };

            // PIPE_NAME is the same constant other processes must use to connect to this listener.
            server.Start();
            Tracing.LogVerbose("Pipe listener [" + PIPE_NAME + "] opened at: " + DateTime.Now.ToLongTimeString());

            Console.WriteLine("Method Main started at: " + DateTime.Now.ToLongTimeString());
        }

        /// <summary>
        /// Event hanlder invoked when the communication currently made by Pipe is excecuted. 
        /// Parses the string and handle it the same way as if the parameter was passed in the command line. 
        /// </summary>
        /// <param name="sender">The communication Proxy object</param>
        /// <param name="e">The event arguments containing a string which is the message received at the communication Server</param>
        private void pipeProxy_RecivedMessage(object sender, RecivedMessageEventArgs e)
        {
            // Messages use the command-line grammar, optionally extended with &-separated parts.
            // For example, ACTION=REFRESHPCC&CONNECTION=defaultconnection splits into a command
            // part and an option part.
            var command = e.Message;
            Tracing.LogVerbose(command + " command received as command-line argument at " + DateTime.Now.ToLongTimeString());
            try
            {
                // Empty pieces are dropped, so a message of only & characters returns without
                // doing anything. Only ACTION=REFRESHPCC looks at any part after the first.
                string[] parts = command.Split(new[] { '&' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                    return;
                var firstPart = parts[0];

                char[] delim = { '=' };
                // The command part must split into exactly two pieces. A value that contains
                // another '=' gives three or more pieces and is silently ignored, which is why
                // URLs arrive percent-encoded.
                string[] cmdParts = firstPart.Split(delim, System.StringSplitOptions.RemoveEmptyEntries);
                if (cmdParts.Length == 2)
                {
                    // Every action below is dispatched through the current TEControl's Dispatcher,
                    // so it runs on the thread that owns that control.
                    TEControl czrTEControl = UIHelper.CurrentTEControl;

                    string cmd = cmdParts[0];
                    if (cmd.Equals("ENTRY", System.StringComparison.OrdinalIgnoreCase))
                    {
                        // Entry needs to be the only part
                        string[] terminalLines = GetTerminalEntries(cmdParts[1]);

                        // Windows are only brought forward when there is at least one line to
                        // send. A failure here is logged, and the lines are still sent.
                        if (terminalLines.Length > 0)
                        {
                            try
                            {
                                czrTEControl.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() => { EnsureSmartpointIsVisible(); }));
                            }
                            catch (Exception ex)
                            {
                                Tracing.LogVerbose("ExpozeeShow call failed via command-line args: " + ex.Message);
                            }
                        }
                        // Dispatcher.Invoke is synchronous, so each line finishes before the next
                        // one is dispatched, and the entries reach the host in message order.
                        foreach (var line in terminalLines)
                        {
                            TEControl csmarTEControl = czrTEControl;
                            string szTerminalLine = line;
                            czrTEControl.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() => { HostContainer.SendHostCommand(szTerminalLine, csmarTEControl, true); }));
                        }
                    }
                    else if (cmd.Equals("ACTION", System.StringComparison.OrdinalIgnoreCase))
                    {
                        string action = cmdParts[1];
                        switch (action.ToUpper())
                        {
                            // Looks for a GdConnection whose name matches the CONNECTION option,
                            // or the default connection when the option is defaultconnection.
                            // Without a match, it falls back to the current terminal's connection.
                            case "REFRESHPCC":
                                Connection chc = null;
                                // Refresh Area switcher and PCC command
                                string aaPar = string.Empty;
                                // The option is read only from the second &-separated part and
                                // only when its key is CONNECTION, compared without regard to
                                // case. Any other key leaves aaPar empty.
                                if (parts.Length > 1)
                                {
                                    char[] delim2 = { '=' };
                                    string[] optpar = parts[1].Split(delim2, System.StringSplitOptions.RemoveEmptyEntries);
                                    if (optpar.Length > 1 && optpar[0].Equals("CONNECTION", System.StringComparison.OrdinalIgnoreCase))
                                    {
                                        aaPar = optpar[1];
                                    }
                                }

                                if (!string.IsNullOrEmpty(aaPar))
                                {
                                    var auxConnections = HostContainer.TerminalCommunication.Connections;
                                    foreach (var auxConn in auxConnections)
                                    {
                                        // Connections whose ConnectionType is not a GdConnection
                                        // are never matched by name. The first match ends the
                                        // search.
                                        if (auxConn.ConnectionType is GdConnection)
                                        {
                                            GdConnection Gconnection = auxConn.ConnectionType as GdConnection;

                                            if (aaPar.Equals("defaultconnection", StringComparison.OrdinalIgnoreCase))
                                            {
                                                if (Gconnection.ConnectionName.IsDefault)
                                                {
                                                    chc = auxConn;
                                                    break;
                                                }
                                            }
                                            else if (Gconnection.ConnectionName.Name.Equals(aaPar, StringComparison.OrdinalIgnoreCase))
                                            {
                                                chc = auxConn;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // This fallback also covers the case where the named connection
                                // does not exist, so a typo in the name refreshes the current
                                // terminal's connection instead.
                                if (chc == null)
                                {
                                    chc = UIHelper.CurrentTEControl.Connection;
                                }

                                if (chc != null)
                                {
                                    try
                                    {
                                        Tracing.LogInformation("REFRESHING AREA SWITCHER AND PCC FOR CONNECTION: " + chc.ConnectionType.Description);
                                        // The chosen connection is passed to the plugin command
                                        // under the key Connection. Exceptions from the plugin are
                                        // logged and not shown to the user.
                                        czrTEControl.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
                                        {
                                            Dictionary<string, object> rapars = new Dictionary<string, object>();
                                            rapars.Add("Connection", chc);
                                            Dictionary<string, object> ap = HostContainer.InvokePluginCommand("RefreshAreaSwitcherAndPcc", rapars);
                                        }));
                                    }
                                    catch (Exception ex)
                                    {
                                        Tracing.LogVerbose("RefreshAreaSwitcherAndPcc call failed via command-line args: " + ex.Message);
                                    }
                                }

                                break;

                            case "COPYTOCLIPBOARD":
                                // The command runs with the parameter true and the current
                                // TEControl as its target. It has no try block of its own, so a
                                // failure reaches the outer catch and appears in a message box.
                                czrTEControl.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
                                {
                                    SmartpointCommands.CopyTEToClipboardAsText.Execute(true, czrTEControl);
                                }));
                                break;

                            case "UPDATESWITCHABLEACCESS":
                                try
                                {
                                    // CheckForSignOn is passed as false to the
                                    // UpdateSwitchableAccessStatus plugin command. Failures are
                                    // only logged.
                                    czrTEControl.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
                                    {
                                        Dictionary<string, object> aaapars = new Dictionary<string, object>();
                                        aaapars.Add("CheckForSignOn", false);
                                        Dictionary<string, object> aaresp = HostContainer.InvokePluginCommand("UpdateSwitchableAccessStatus", aaapars);
                                    }));
                                }
                                catch (Exception ex)
                                {
                                    Tracing.LogVerbose("UpdateSwitchableAccess call failed via command-line args: " + ex.Message);
                                }

                                break;

                            // Unknown actions are ignored without logging, and so are unknown
                            // commands, which fall through every branch.
                            default:
                                break;
                        }
                    }
                    else if (cmd.Equals("BROWSER", System.StringComparison.OrdinalIgnoreCase))
                    {
                        string encodedUrl = cmdParts[1];

                        try
                        {
                            // The windows are made visible first, then the browser opens, both in
                            // one synchronous dispatcher call. Errors such as a malformed URL are
                            // logged.
                            czrTEControl.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() => { EnsureSmartpointIsVisible(); LaunchWebBrowser(encodedUrl); }));
                        }
                        catch (Exception ex)
                        {
                            Tracing.LogVerbose("Browser call failed via command-line args: " + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches anything the inner blocks let through, including a null
                // CurrentTEControl, and shows the exception message. The message box is raised on
                // whatever thread delivered the pipe message.
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Method used to ensure all Smartpoint windows are visible when they are opened externally (NativeClient, ExpozeeCommand)
        /// </summary>
        private static void EnsureSmartpointIsVisible()
        {
            // if smartpoint is minimized then show all smartpoints
            foreach (var win in SmartpointWindows)
            {
                // Only terminal windows and the window with ID pnrviewer, matched without regard
                // to case, are shown. Other registered windows keep their current visibility.
                if (win is SmartTerminalWindow || win.SmartWindowID.Equals("pnrviewer", StringComparison.OrdinalIgnoreCase))
                {

                    win.Show();
                }
            }

            // And then also clear Expozee since we clicked on a SmartEntry
            Dictionary<string, object> expozeeParams = new Dictionary<string, object>();
            // ExpozeeShow is called with an empty parameter set every time the windows are brought
            // forward, and its result is not read.
            Dictionary<string, object> retok1 = HostContainer.InvokePluginCommand("ExpozeeShow", expozeeParams);
        }

        private static void LaunchWebBrowser(string encodedUrl)
        {
            // Decodes percent-escapes; for example, a%20b becomes "a b". new Uri below throws
            // UriFormatException if the decoded text is not an absolute URI.
            string url = Uri.UnescapeDataString(encodedUrl);

            // Every call builds a new browser window, and existing ones are never reused. Its
            // width is twice the current terminal control's width.
            var control = SmartpointWindow.CreateControl("Browser");
            control.WindowStyle = System.Windows.WindowStyle.None;
            control.AllowsTransparency = false;
            control.Title = "Browser";
            control.NoClose = false;
            control.AllowWidthResize = true;
            control.Width = UIHelper.CurrentTEControl.Width * 2;
            // The window is registered with UIHelper and embedded in the desktop before its
            // content is set and before it is shown.
            UIHelper.RegisterUIElement(control);
            UIHelper.EmbedInDesktop(control);

            // The Navigating handler is attached before Source is set, so it already applies to
            // the first navigation.
            var webBrowser = new System.Windows.Controls.WebBrowser();
            webBrowser.Navigating += new System.Windows.Navigation.NavigatingCancelEventHandler(wb_Navigating);
            webBrowser.Navigated += new System.Windows.Navigation.NavigatedEventHandler(wb_Navigated);
            webBrowser.Source = new Uri(url);
            control.Content = webBrowser;
            control.Show();
        }

        private static void wb_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            var webBrowser = sender as System.Windows.Controls.WebBrowser;
            // Gives keyboard focus to the browser after every completed navigation, not only the
            // first one.
            webBrowser.Focus();
        }

        private static void wb_Navigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            var webBrowser = sender as System.Windows.Controls.WebBrowser;
            // Reads the private field that holds the browser's underlying COM object. If the field
            // or its value is absent, the handler returns and the navigation goes on unchanged.
            var fiComWebBrowser = typeof(System.Windows.Controls.WebBrowser).GetField("_axIWebBrowser2", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (fiComWebBrowser == null)
            {
                return;
            }

            var objComWebBrowser = fiComWebBrowser.GetValue(webBrowser);
            if (objComWebBrowser == null)
            {
                return;
            }

            // Sets the COM browser's Silent property to true through late binding, so the embedded
            // browser does not raise its own dialog boxes during navigation.
            objComWebBrowser.GetType().InvokeMember("Silent", System.Reflection.BindingFlags.SetProperty, null, objComWebBrowser, new object[] { true });
        }
        #endregion

        /// <summary>
        /// Simple method to display a dialog window of the specified text.
        /// </summary>
        /// <param name="message">The message to print on the dialog window.</param>
        private static void ShowMessageDialog(string message)
        {
            // Builds a modal dialog in code. It is used during startup, sometimes before any other
            // window exists, to report fatal problems.
            SmartDialogWindow win = new SmartDialogWindow();
            win.Title = "Smartpoint";
            win.ShowHeader = false;
            Grid g = win.FormContainer;
            // The first row sizes to the message and the second row takes the remaining space for
            // the Close button.
            g.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            g.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

            // Text wraps at 400 pixels wide. The scroll viewer keeps the dialog between 50 and 300
            // pixels high and scrolls longer messages.
            TextBlock lbl = new TextBlock(new System.Windows.Documents.Run(message))
            {
                MaxWidth = 400,
                TextWrapping = System.Windows.TextWrapping.Wrap,
                Margin = new System.Windows.Thickness(10, 10, 10, 20)
            };
            ScrollViewer scroller = new ScrollViewer();
            scroller.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            scroller.Content = lbl;
            scroller.MinHeight = 50;
            scroller.MaxHeight = 300;
            g.Children.Add(scroller);
            Grid.SetRow(scroller, 0);

            var ok = new System.Windows.Controls.Button();
            ok.Width = 70;
            ok.Height = 23;
            ok.Content = "Close";
            g.Children.Add(ok);
            Grid.SetRow(ok, 1);

            // The only way out besides the window chrome. The click closes the dialog and lets
            // ShowDialog return.
            ok.Click += (c, d) =>
            {
                win.Close();
            };

            // ShowDialog blocks until the dialog closes, so callers that shut down afterwards do
            // so only after the user has closed it.
            win.ShowDialog();
        }

        private static string[] GetTerminalEntries(string terminalString)
        {
            char[] delim = { ';' };
            // Empty entries are removed, so A1;;B2; gives two lines and an empty string gives an
            // empty array, which sends nothing.
            return terminalString.Split(delim, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Generic method used to check whether Traveldata file is present on the file system.
        /// If this file is missing then it will just be copied from the local context. 
        /// </summary>
        private static void CheckForTravelDataFile()
        {
            // Works out where the shared database copy lives, copies it from the application's
            // cache folder when needed, and publishes its location on HostContainer.
            DirectoryInfo parentDirectory = null;
            string fileName = "Traveldata.sdf";
            // With no DataDirectory setting, a per-user folder under LocalApplicationData is used.
            // A configured path lets several users share one copy.
            if (String.IsNullOrEmpty(Fenvato.Smartpoint.Properties.Settings.Default.DataDirectory))
            {
                //This is the parent directory when in 2.0 Smartpoint
                parentDirectory = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Fenvato\\TravelData");
            }
            else
            {
                //This is used for multi-user environments where this file must be shared. Each user's Smartpoint instance will point to the same place
                parentDirectory = new DirectoryInfo(Fenvato.Smartpoint.Properties.Settings.Default.DataDirectory);
            }
            //We check if the folder structure exists. if not the folder is created and also the TravelData file is copied from the application folder
            if (!parentDirectory.Exists || parentDirectory.GetDirectories().SingleOrDefault(directory => directory.Name.Equals("cache", StringComparison.OrdinalIgnoreCase)) == null)
            {
                // Reached when the folder or its cache subfolder is missing. CopyFile creates both
                // and copies the database in.
                Tracing.LogVerbose(string.Format("The folder {0} didn't exist", parentDirectory.FullName));
                CopyFile(parentDirectory, fileName);
            }
            else //the directory and file structures exist. Now we must check that the files aren't the same
            {
                // The DirectoryInfo's string form is the path it was built from, so these
                // concatenations produce the plain folder path followed by \cache\Traveldata.sdf.
                FileInfo fileInfo = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + @"\cache\" + fileName);
                FileInfo fileInfo2 = new FileInfo(parentDirectory + @"\cache\" + fileName);
                // A copy is made whenever the creation times of the source and destination differ
                // or the destination file is missing. A match leaves the existing file in place.
                if (!fileInfo.CreationTime.Equals(fileInfo2.CreationTime) || !fileInfo2.Exists)
                {
                    //if the file dates aren't the same the file from the application folder is copied again
                    CopyFile(parentDirectory, fileName);
                }

                //this variable is used in the BPT implementation, to get the Traveldata.sdf path and setup a connection to it
                HostContainer.TravelDataDatabaseFile = new FileInfo(parentDirectory + @"\cache\" + fileName);
            }
        }

        /// <summary>
        /// Creates the destination folder with its cache subfolder and copies the given file
        /// from the application's cache folder into it.
        /// </summary>
        private static void CopyFile(DirectoryInfo destinationFolder, string fileName)
        {
            // We copy the folder structure from the same place we are executing from
            try
            {
                // Creates the destination folder and its cache subfolder. CreateSubdirectory does
                // nothing if cache already exists.
                destinationFolder.CreateDirectory();
                destinationFolder.CreateSubdirectory("cache");

                // The third argument overwrites any existing copy.
                File.Copy(AppDomain.CurrentDomain.BaseDirectory + @"\cache\" + fileName, destinationFolder + @"\cache\" + fileName, true);
                // DataDirectory in the AppDomain data is the value that ADO.NET puts in place of
                // |DataDirectory| in connection strings. It is set only when a copy has been made.
                AppDomain.CurrentDomain.SetData("DataDirectory", destinationFolder.FullName);
                // The same path the caller would also set, so HostContainer.TravelDataDatabaseFile
                // is valid on both branches of CheckForTravelDataFile.
                HostContainer.TravelDataDatabaseFile = new FileInfo(destinationFolder + @"\cache\" + fileName);
                Tracing.LogVerbose(string.Format("The file {0} was created.", destinationFolder + @"\cache\" + fileName));
            }
            catch (IOException ex)
            {
                // Only IOException is handled here; other exception types propagate to OnStartup.
                // The process is asked to shut down with exit code -1 after the user closes the
                // dialog.
                Tracing.LogVerbose(string.Format("had a problem when creating the directory {0}, Exception message was {1}", destinationFolder.FullName, ex.Message));
                ShowMessageDialog(string.Format("A required database (Traveldata.sdf) was about to be copied to {0} but an error happened. The error is {1}", destinationFolder.FullName, ex.Message));
                Current.Shutdown(-1);
                return;
            }
        }

        #region Retrieving user settings 
        /// <summary>
        /// This method retrieves the default settings from an XMl file in a simple format to be read.
        /// </summary>
        internal void RetrieveWindowSettings(FileInfo settingsFile, string templateName)
        {
            // Reads one windowTemplate from the layout XML and builds a terminal window for each
            // SmartpointWindow node whose SmartWindowID starts with Window. Any failure deletes
            // the user's layout file and ends the application.
            try
            {
                Tracing.LogVerbose("Opening file  " + settingsFile.FullName);
                XmlDocument doc = new XmlDocument();
                // With no resolver, XmlDocument does not fetch external DTDs or entities while
                // loading.
                doc.XmlResolver = null;
                doc.Load(settingsFile.FullName);
                // Selects the SmartpointWindow children of the windowTemplate whose name attribute
                // equals templateName. For example, the template Default matches windowTemplate
                // name='Default'.
                XmlNodeList nl = doc.SelectNodes("/windows/windowTemplate["+ @"@name='" + templateName + @"'" + "]/SmartpointWindow");
                // An empty selection counts as a corrupt file. The user is told, then asked
                // whether to delete it.
                if (nl.Count == 0)
                {
                    string msg = "There are no Window definitions in the file. File possibly corrupted. " + settingsFile.FullName;
                    Tracing.LogVerbose(msg);
                    System.Windows.MessageBox.Show(msg);
                    // Answering Yes deletes the file and shuts down. Answering No throws, and the
                    // catch at the end then shows the failure and deletes the user layout file if
                    // one exists.
                    if (System.Windows.MessageBox.Show("Do you want to delete the corrupted file?", "Warning", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        settingsFile.Delete();
                    }
                    else
                        throw new ArgumentNullException(msg);

                    Application.Current.Shutdown();
                    
                }
                int i = 0;
                string smartpointWindowId;
                // Nodes whose ID does not start with Window produce no window, but the Shift check
                // at the end of the body still runs for them.
                foreach (XmlNode nd in nl)
                {
                    // SmartWindowID, Title, AllowWidthResize, FontFamily, FontSize, FontWeight,
                    // LocationX, LocationY, Width and Height are required attributes. A missing
                    // one throws NullReferenceException, which lands in the catch below.
                    smartpointWindowId = nd.Attributes["SmartWindowID"].InnerText;
                    // This is for the smartpoint windows with send entries (prompt and smartpoint entries)
                    if (smartpointWindowId.StartsWith("Window"))
                    {
                        Tracing.LogVerbose(string.Format("(Startup.cs) Loading settings for Window {0} , SmartpointWindowID", smartpointWindowId));
                        // The window takes its ID as its Name. A duplicate ID is left out of the
                        // collection, but the window is still built and shown.
                        var _window = SmartTerminalWindow.CreateControl(smartpointWindowId);
                        _window.Name = smartpointWindowId;
                        AddSmartpointWindowInCollection(_window);

                        Tracing.LogVerbose(string.Format("(Startup.cs)  Window {0} Created with SmartWindowID={1}", _window.Name, _window.SmartWindowID));
                        _window.ResizeMode = System.Windows.ResizeMode.CanResize;

                        // Without ConnectionTypeId, the default available connection type is used.
                        // Otherwise the type is looked up by that ID.
                        if (nd.Attributes["ConnectionTypeId"] == null)
                        {
                            _window.TEConfiguration.ConnectionType = HostContainer.TerminalCommunication.GetDefaultAvalilableConnectionType;
                        }
                        else
                        {
                            _window.TEConfiguration.ConnectionType = HostContainer.TerminalCommunication.GetAvailableConnectionById(nd.Attributes["ConnectionTypeId"].Value);
                        }

                        // An absent PrimaryCrypticLanguage is left empty here, and
                        // _window_ContentRendered later fills it from the connection's Gds code.
                        if (nd.Attributes["PrimaryCrypticLanguage"] != null)
                        {
                            _window.TEConfiguration.PrimaryCrypticLanguage = nd.Attributes["PrimaryCrypticLanguage"].Value;
                        }

                        // An absent SecondaryCrypticLanguage is set to an empty string rather than
                        // being left untouched.
                        if (nd.Attributes["SecondaryCrypticLanguage"] == null)
                        {
                            _window.TEConfiguration.SecondaryCrypticLanguage = string.Empty;
                        }
                        else
                        {
                            _window.TEConfiguration.SecondaryCrypticLanguage = nd.Attributes["SecondaryCrypticLanguage"].Value;
                        }

                        // Resolved against the mappings that LoadKeyboardMappings stored before
                        // this method ran.
                        if (nd.Attributes["KeyboardMapping"] != null)
                        {
                            _window.TEConfiguration.KeyboardMapping = HostContainer.GetKeyboardMapping(nd.Attributes["KeyboardMapping"].Value);
                        }

                        var ctrl = new Controls.SmartpointUserControl(_window);
                        _window.Content = ctrl;
                        ctrl.Refresh();
                        // The terminals are in the templates of the control's parts, which a first
                        // measure applies (the window, not shown yet, measures nothing).
                        ctrl.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
                        _window.Refresh();
                        _window.UpdateLayout();
                        Tracing.LogVerbose(string.Format("(Startup.cs)  Window {0} Created with SmartWindowID={1} has been rendered.", _window.Name, _window.SmartWindowID));

                        // Title and AllowWidthResize are read only after the content has been
                        // built and measured. AllowWidthResize must be text that Convert.ToBoolean
                        // accepts, such as True or False.
                        _window.Title = nd.Attributes["Title"].InnerText;
                        _window.AllowWidthResize = Convert.ToBoolean(nd.Attributes["AllowWidthResize"].InnerText);

                        var window_font = new System.Windows.Media.FontFamily(nd.Attributes["FontFamily"].InnerText);
                        var window_fontsize = Convert.ToDouble(nd.Attributes["FontSize"].InnerText);
                        System.Windows.FontWeight window_fontweight;
                        // Names must match the FontWeights property names exactly, including case.
                        // Any other value, such as bold in lower case, becomes Normal.
                        switch (nd.Attributes["FontWeight"].InnerText)
                        {
                            case "Black":
                                window_fontweight = System.Windows.FontWeights.Black;
                                break;
                            case "Bold":
                                window_fontweight = System.Windows.FontWeights.Bold;
                                break;
                            case "DemiBold":
                                window_fontweight = System.Windows.FontWeights.DemiBold;
                                break;
                            case "ExtraBlack":
                                window_fontweight = System.Windows.FontWeights.ExtraBlack;
                                break;
                            case "ExtraBold":
                                window_fontweight = System.Windows.FontWeights.ExtraBold;
                                break;
                            case "ExtraLight":
                                window_fontweight = System.Windows.FontWeights.ExtraLight;
                                break;
                            case "Heavy":
                                window_fontweight = System.Windows.FontWeights.Heavy;
                                break;
                            case "Light":
                                window_fontweight = System.Windows.FontWeights.Light;
                                break;
                            case "Medium":
                                window_fontweight = System.Windows.FontWeights.Medium;
                                break;
                            case "Normal":
                                window_fontweight = System.Windows.FontWeights.Normal;
                                break;
                            case "Regular":
                                window_fontweight = System.Windows.FontWeights.Regular;
                                break;
                            case "SemiBold":
                                window_fontweight = System.Windows.FontWeights.SemiBold;
                                break;
                            case "Thin":
                                window_fontweight = System.Windows.FontWeights.Thin;
                                break;
                            case "UltraBlack":
                                window_fontweight = System.Windows.FontWeights.UltraBlack;
                                break;
                            case "UltraBold":
                                window_fontweight = System.Windows.FontWeights.UltraBold;
                                break;
                            case "UltraLight":
                                window_fontweight = System.Windows.FontWeights.UltraLight;
                                break;
                            default:
                                window_fontweight = System.Windows.FontWeights.Normal;
                                break;
                        }

                        // TEConfiguration belongs to the window, so every pass writes the same
                        // font, ID, title and resize values. The per-control work is the visible
                        // scrollbar and the refresh.
                        var tes = _window.FindChildren<TEControl>();
                        if (tes != null)
                        {
                            foreach (var tecontrol in tes)
                            {
                                tecontrol.TerminalRTB.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;

                                _window.TEConfiguration.Font = window_font;
                                _window.TEConfiguration.Size = window_fontsize;
                                _window.TEConfiguration.FontWeight = window_fontweight;
                                _window.TEConfiguration.Id = smartpointWindowId;
                                _window.TEConfiguration.Title = _window.Title;
                                _window.TEConfiguration.AllowWidthResize = _window.AllowWidthResize;
                                tecontrol.TerminalRTB.Refresh();
                            }
                        }

                        Tracing.LogVerbose(string.Format("(Startup.cs)  Window {0} Created with SmartWindowID={1} TEControls configured.", _window.Name, _window.SmartWindowID));
                        // Position and width come straight from the file. Height is handled
                        // further down, once the window has been shown once.
                        _window.Left = Convert.ToDouble(nd.Attributes["LocationX"].InnerText);
                        _window.Top = Convert.ToDouble(nd.Attributes["LocationY"].InnerText);
                        _window.Width = Convert.ToDouble(nd.Attributes["Width"].InnerText);
                        _window.Refresh();
                        _window.UpdateLayout();
                        _window.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        _window.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        // SizeToContent is set after Width, so the window's width follows its
                        // content from the next layout pass onward.
                        _window.SizeToContent = System.Windows.SizeToContent.Width;
                        // WPF makes the first Window created in the application its MainWindow, so
                        // after the first pass both UIHelper and Current receive that same window.
                        UIHelper.MainWindow = this.MainWindow;
                        Application.Current.MainWindow = this.MainWindow;
                        // Both handlers are attached before the first Show. ContentRendered drives
                        // plugin loading and connection setup.
                        _window.ContentRendered += new EventHandler(_window_ContentRendered);
                        _window.Closing += new System.ComponentModel.CancelEventHandler(_window_Closing);
                        // Showing and then hiding the window creates it and lays it out while it
                        // stays hidden. ActualWidth, which the alignment code below reads, then
                        // has a value.
                        _window.Show();
                        _window.Hide();
                        Tracing.LogVerbose(string.Format("(Startup.cs)  Window {0} Created with SmartWindowID={1} Shown and Hidden.", _window.Name, _window.SmartWindowID));
                        var tes2 = _window.FindChildren<TEControl>();
                        // Puts the terminal text box into the window's focus scope, so it gets
                        // focus when the window is later activated.
                        if (tes2.Count() > 0)
                        {
                            FocusManager.SetFocusedElement(_window, tes2.First().TerminalRTB);
                        }

                        // ===========================================================================================================
                        //Maximised height if the value is equal to '*' then we move set to the screen height
                        //...which we move to 0, so it fills from the top of the screen to the bottom.
                        
                        var maxHeight = nd.Attributes["Height"].InnerText;
                        // A Height of * stretches the window to the full available height. Any
                        // other value must be a number and becomes the fixed height.
                        if (maxHeight == "*")
                        {
                            //if it's in GD we get the current GD window height to set the SmartPoint window. 
                            if ((HostContainer.GetCurrentDesktopEnvironment).Equals(HostContainerClass.DesktopType.GD))
                            {
                                // For the GD environment, the height and top come from the
                                // rectangle of the MDI area handle. HorizontalAllignment, which is
                                // required on this path, then places the window along the width.
                                ElsavanDesktop gd = new ElsavanDesktop();
                                Windows32APIHelper wdprg = new Windows32APIHelper(new IntPtr(gd.GetMdiAreaHandle()));
                                System.Windows.Rect desktoprect = wdprg.GetWindowRect();

                                _window.Height = desktoprect.Height;
                                _window.Top = desktoprect.Top;

                                var horizontalAllignment = nd.Attributes["HorizontalAllignment"].InnerText;
                                if (horizontalAllignment.Equals("LEFT", StringComparison.OrdinalIgnoreCase))
                                {
                                    _window.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    _window.Left = 0;
                                }
                                else if (horizontalAllignment.Equals("RIGHT", StringComparison.OrdinalIgnoreCase))
                                {
                                    _window.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                    // Worked example: with a desktop width of 1600 and a window
                                    // ActualWidth of 400, RIGHT sets Left to 1200 and CENTERED
                                    // sets Left to (1600 - 400) / 2 = 600.
                                    _window.Left = desktoprect.Width - _window.ActualWidth;
                                }
                                else if (horizontalAllignment.Equals("CENTERED", StringComparison.OrdinalIgnoreCase))
                                {
                                    _window.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    _window.Left = (desktoprect.Width - _window.ActualWidth) / 2;
                                }
                            }
                            else if ((HostContainer.GetCurrentDesktopEnvironment).Equals(HostContainerClass.DesktopType.GWS)) //if it's GWS we get the primary screen height SystemParameters.PrimaryScreenHeight
                            {
                                // For GWS, the window takes the primary screen height and Top is
                                // left as read from LocationY. Alignment uses the primary screen
                                // width.
                                _window.Height = System.Windows.SystemParameters.PrimaryScreenHeight;

                                var horizontalAllignment = nd.Attributes["HorizontalAllignment"].InnerText;
                                if (horizontalAllignment.Equals("LEFT", StringComparison.OrdinalIgnoreCase))
                                {
                                    _window.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    _window.Left = 0;
                                }
                                else if (horizontalAllignment.Equals("RIGHT", StringComparison.OrdinalIgnoreCase))
                                {
                                    _window.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                    // Worked example: on a 1920-wide primary screen, a window 480
                                    // wide gets Left 1440 for RIGHT and 720 for CENTERED. An
                                    // unrecognised alignment keeps LocationX.
                                    _window.Left = System.Windows.SystemParameters.PrimaryScreenWidth - _window.ActualWidth;
                                }
                                else if (horizontalAllignment.Equals("CENTERED", StringComparison.OrdinalIgnoreCase))
                                {
                                    _window.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    _window.Left = (System.Windows.SystemParameters.PrimaryScreenWidth - _window.ActualWidth) / 2;
                                }
                            }
                    }
                        else
                        {
                            // Any desktop environment other than GD or GWS leaves the height unset
                            // when the value is *.
                            _window.Height = Convert.ToDouble(maxHeight);
                        }
                        // ===========================================================================================================

                        UIHelper.RegisterUIElement(_window);
                        // Registration comes before embedding so UIHelper knows the window when
                        // EmbedInDesktop runs. The log message notes that the embed call may not
                        // actually embed the window.
                        UIHelper.EmbedInDesktop(_window);
                        _window.Show();
                        i++;
                        Tracing.LogVerbose(string.Format("(Startup.cs)  Window {0} Created with SmartWindowID={1} . EmbedInDesktop function called (not necessarily embedded).", _window.Name, _window.SmartWindowID));
                        // HostContainer.DoEvents is called after each window is shown, before the
                        // next node is processed.
                        HostContainer.DoEvents();
                    }
                    // Checked after every node, so holding either Shift key while windows load
                    // reverts to factory defaults once for each node processed.
                    if ((Keyboard.IsKeyDown(Key.LeftShift)) || (Keyboard.IsKeyDown(Key.RightShift)))
                    {
                        // This will make all the SmartpointWindow return to their factory defaults.
                        HostContainer.RevertToFactoryDefaults();
                    }

                }
            }
            catch (Exception ex)
            {
                // Shows the message and stack trace, deletes the user's saved layout if it exists,
                // and shuts down. The next start then falls back to DefaultWindowLocation.xml.
                ShowMessageDialog("A problem was found when loading the user windows locations file. The file might be corrupt or you may have upgraded to a newer version of Smartpoint where this would be the cause. The user file will be deleted and you will have to restart the application." +
"\nthe Message was: " + ex.Message + "\n" + ex.StackTrace);
                if (UIHelper.WindowSettingsFile.Exists)
                {
                    File.Delete(UIHelper.WindowSettingsFile.FullName);
                }
                Application.Current.Shutdown();
                return;
            }
        }
        #endregion

        /// <summary>
        /// All UIElements are loaded, now do any necessary setup in the current context
        /// </summary>
        private void _window_ContentRendered(object sender, EventArgs e)
        {
            // Runs after each terminal window first renders. It attaches a host connection to the
            // terminal controls that still lack one and starts the host session.
            SmartTerminalWindow smartpointWindow = sender as SmartTerminalWindow;
            // The first window whose ID contains WINDOW, ignoring case, loads the plugins. The
            // instance flag keeps this to once per application run, so plugin commands used below
            // are already available.
            if (smartpointWindow.SmartWindowID.IndexOf("WINDOW", StringComparison.OrdinalIgnoreCase) >= 0 && !pluginsAlreadyLoaded)
            {
                LoadPlugins();
                pluginsAlreadyLoaded = true;
            }
            if (smartpointWindow == null)
            {
                string msg = "Couldn't retrieve the window. Application cannot continue.";
                Tracing.LogVerbose(msg);
                ShowMessageDialog(msg);
                Shutdown();
            }

            // Each rendered window creates a new connection of its configured type. The connection
            // goes only to registered TEControls that have none yet, so controls that are already
            // connected keep theirs.
            ConnectionType connectionType = smartpointWindow.TEConfiguration.ConnectionType;
            Connection newConnection = HostContainer.TerminalCommunication.CreateConnection(connectionType);
            if (newConnection != null)
            {
                List<DependencyObject> tes = UIHelper.GetRegisteredUIElementsByType(typeof(TEControl));
                foreach (TEControl te in tes)
                {
                    if (!HostContainer.TerminalCommunication.ExistsConnectionTE(te))
                    {
                        HostContainer.TerminalCommunication.RegisterConnection(te, newConnection);
                        te.Connection = newConnection;
                    }
                }

                // When the layout named no primary language, it is derived from the new
                // connection's Gds through ToCode.
                if (string.IsNullOrEmpty(smartpointWindow.TEConfiguration.PrimaryCrypticLanguage))
                {
                    smartpointWindow.TEConfiguration.PrimaryCrypticLanguage = TravelData.Helpers.Extensions.ToCode(newConnection.ConnectionType.Gds);
                }

                UIHelper.AddControlsToHeaderNewSmartTerminalWindow(smartpointWindow);
            }

            //Initialize host connection
            string pcc;
            try
            {
                // First call to initialize Host controller - will establish start communication and initialize Host controller
                pcc = newConnection.HostUserSettings.CurrentPcc;
                // For the current PCC value XDB, the plugin command EnsureUserIsEmulated is called
                // with PreventSignOnAttempt set to true.
                if (pcc.Equals("XDB", StringComparison.OrdinalIgnoreCase))
                {
                    var sParams = new Dictionary<string, object>();
                    sParams.Add("PreventSignOnAttempt", true);
                    var Result = HostContainer.InvokePluginCommand("EnsureUserIsEmulated", sParams);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                // If the user is not signed on, the current terminal opens its sign-on window with
                // an empty argument instead of failing.
                UIHelper.CurrentTEControl.ShowSignOnWindow(String.Empty);
            }
            catch (DesktopGeneralException desktopGeneralException)
            {
                // Each known Desktop exception type goes to its own HostContainer handler. Any
                // other exception is rethrown to the dispatcher.
                HostContainer.HandleDesktopGeneralException(desktopGeneralException);
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                //DesktopInvalidXmlOrVersionException - Returned when there is a problem with the xml string send to the DesktopHelper
                //or when running against an unsupported version of the Desktop C++
                HostContainer.HandleDesktopInvalidXmlOrVersionException();
            }
            catch (DesktopKeyboardLockedException)
            {
                //DesktopKeyboardLockedException - Thrown when the host keyboard is locked.
                HostContainer.HandleDesktopKeyboardLockedException();
            }
            catch (DesktopResponseNullException)
            {
                //DesktopResponseNullException   - Thrown when the supplied address was null but did not specify any screen information to retrieve.	
                HostContainer.HandleDesktopResponseNullException();
            }
            catch (Exception)
            {
                throw;
            }

            // Connected is raised with this window as Sender and a null response, whether or not
            // host initialisation above succeeded.
            HostContainer.TerminalCommunication.TerminalConnectionRaiseEvent(TerminalConnectionStatus.Connected, new TerminalEventArgs() { TerminalResponse = null, Connection = newConnection, Sender = smartpointWindow });
        }

        private static void LoadPlugins()
        {
            // Reads the plugin folder name from settings. If the settings cannot be read, the user
            // is told and no plugins are loaded.
            string pluginFolderName = "";
            try
            {
                pluginFolderName = Fenvato.Smartpoint.Properties.Settings.Default.PluginsFolder;
            }
            catch (Exception ex)
            {
                ShowMessageDialog(string.Format("Could not retrieve all settings from the configuration file. The reason was: {0}. \nNo Plugins loaded.", ex.Message));
                return;
            }
            
            Tracing.LogVerbose("LoadPlugins  called at: " + DateTime.Now.ToLongTimeString());
            // The path is built from the current directory, which OnStartup set to the install
            // folder. For example, a PluginsFolder of Plugins resolves to Plugins under the
            // install directory.
            HostContainer.LoadPlugins(Directory.GetCurrentDirectory() + "\\" + pluginFolderName);
            Tracing.LogVerbose("LoadPlugins  completed at: " + DateTime.Now.ToLongTimeString());
        }

        private void _window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Passes the CancelEventArgs on to UIHelper.CheckLastTerminalWindow. Setting Cancel
            // there keeps the window open.
            UIHelper.CheckLastTerminalWindow(e);
        }

        /// <summary>
        /// Load the key convertions contatined in the XML file into HashTable
        /// </summary>
        /// <param name="keyboardFile">Physical address of the XML file (.\KeyboardMappings.xml)</param>
        private static void LoadKeyboardMappings(FileInfo keyboardFile)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, the mapping file's external DTDs and entities are not fetched.
            // Load exceptions are not caught here and reach OnStartup.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(keyboardFile.FullName);
            // The list is replaced on every call rather than appended to, so mappings from an
            // earlier load are discarded.
            HostContainer.AvailableKeyboardMappings = new List<KeyboardMapping>();
            foreach (XmlNode aNode in xmlDoc.SelectNodes("/KeyboardMappings/Mapping"))
            {
                // A Mapping element without a Name is logged and skipped entirely, together with
                // its hosts, modes and conversions.
                if (aNode.Attributes["Name"] != null)
                {
                    KeyboardMapping newMapping = new KeyboardMapping();
                    newMapping.Name = aNode.Attributes["Name"].Value;
                    Tracing.LogVerbose("Loading keyboard mappings '" + newMapping.Name + "'...");

                    if (aNode.Attributes["ApplyAsDefault"] != null)
                    {
                        // Any value other than true, in any case, sets ApplyAsDefault to false. An
                        // absent attribute leaves the KeyboardMapping default as it is.
                        newMapping.ApplyAsDefault = aNode.Attributes["ApplyAsDefault"].Value.Equals("true", StringComparison.OrdinalIgnoreCase);
                    }

                    var hostNodes = aNode.SelectNodes("AppliesTo/Hosts/Host");
                    foreach (XmlNode hostNode in hostNodes)
                    {
                        var host = hostNode.InnerText.GetHost();
                        // Host names that GetHost maps to the default Gds value are skipped, so
                        // unknown host names add nothing.
                        if (host == default(Gds))
                            continue;

                        newMapping.ApplicableHosts.Add(host);
                    }

                    var tcpIpModeNodes = aNode.SelectNodes("AppliesTo/TcpIpKeyboardModes/Mode");
                    foreach (XmlNode tcpIpMode in tcpIpModeNodes)
                    {
                        TcpIpKeyboardMode tcpMode = TcpIpKeyboardMode.Unknown;
                        // Mode names are lower-cased before matching, so only the two names in
                        // this switch are recognised, in any case. Anything else stays Unknown and
                        // is skipped.
                        switch (tcpIpMode.InnerText.ToLower())
                        {
                            case "apolloelsavan":
                                tcpMode = TcpIpKeyboardMode.ApolloElsavan;
                                break;
                            case "standardwindows":
                                tcpMode = TcpIpKeyboardMode.StandardWindows;
                                break;
                            default:
                                break;
                        }

                        if (tcpMode == TcpIpKeyboardMode.Unknown)
                            continue;

                        newMapping.ApplicableTcpIpModes.Add(tcpMode);
                    }

                    var conversionNodes = aNode.SelectNodes("CharacterConversions/Conversion");
                    foreach (XmlNode conversion in conversionNodes)
                    {
                        // A Conversion element needs both Character and Replacement; one lacking
                        // either is logged and ignored.
                        if (conversion.Attributes["Character"] != null && conversion.Attributes["Replacement"] != null)
                        {
                            string sCharacter = conversion.Attributes["Character"].Value;
                            string sReplacement = conversion.Attributes["Replacement"].Value;
                            // The %SOM% token in a replacement is swapped for HostContainer.SOM
                            // when the file is loaded, not each time the conversion is applied.
                            sReplacement = sReplacement.Replace("%SOM%", HostContainer.SOM);

                            newMapping.CharacterConversions.Add(sCharacter, sReplacement);
                        }
                        else
                        {
                            Tracing.LogVerbose("Conversion node does not contain required attributes - node will be ignored");
                        }
                    }

                    // Mappings are added in file order, so later lookups see them in the same
                    // order they appear in the XML.
                    HostContainer.AvailableKeyboardMappings.Add(newMapping);
                }
                else
                {
                    Tracing.LogVerbose("Mapping node does not contain Name attribute - mapping will be ignored");
                }
            }
        }
    }
}
