/*
 * Adds an area switcher to terminal windows and keeps its radio buttons, a shared per-connection
 * area record and each connection's current office code in step with the host's work area display.
 * Execute subscribes to host events. The connection, window-creation and terminal-response
 * handlers, and three commands other plug-ins can invoke, send "OP/W*" through
 * GetWorkAreaResponse. They pass the reply to RefreshAreas to find the ACTIVE area and to
 * GetCurrentPcc to pull the office code. When a reply has lines but no code and the
 * AutoDisplayEmulationWindow setting is on, they open EmulationForm in a modal window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using System.Windows;
using Fenvato.Smartpoint.Helpers;
using System.Windows.Controls;
using Fenvato.TravelData;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
namespace Fenvato.Smartpoint.Plugins.AreaSwitcher
{
    [SmartPointPlugin(Developer = "Alex Sample",
                        Company = "Example Travel Tech, Inc.",
                        Description = "Area Switcher", Version = "1.0",
                        Build = "1")]
    public class AreaSwitcher : HostPlugin
    {
        //The string is used as a key meanwhile the value is the area
        internal static ConnectionAreaDictionary ConnectionAreaSwitcherDictionary = new ConnectionAreaDictionary();

        /// <summary>
        /// Helper.Plugin is set before any handler is attached. The window-creation handler is not
        /// attached here; it is added only once SmartpointReady fires.
        /// </summary>
        public override void Execute()
        {
            Helper.Plugin = this;

            App.HostContainer.TerminalCommunication.TerminalConnectionSuccessful += new EventHandler<TerminalEventArgs>(TerminalCommunication_TerminalConnectionSuccessful);
            App.HostContainer.TerminalCommunication.TerminalResponse += new EventHandler<TerminalEventArgs>(TerminalCommunication_TerminalResponse);
            App.HostContainer.SmartpointReady += new EventHandler<Helpers.HostContainerEventArgs>(HostContainer_SmartpointReady);
            App.UIHelper.TerminalConnectionChanged += new EventHandler<TerminalConnectionChangedArgs>(UIHelper_TerminalConnectionChanged);

            // The sign-on window asks this plug-in for the emulation dialog once it knows it is here.
            App.HostContainer.StoreValueInGeneralStorage("AreaSwitcherAvailable", true);
        }

        /// <summary>
        /// Asked by the sign-on window after a sign-on (with the connection when it asked before
        /// the plug-ins were ready): the dialog opens as after any other sign-on, when no office
        /// code is active.
        /// </summary>
        [PluginInvokedMethod(Command = "OpenEmulationDialog")]
        public Dictionary<string, object> OpenEmulationDialog(IPlugin plugin, Dictionary<string, object> parameters)
        {
            // The key is looked up in lower case here, while the other commands use "Connection".
            // Passing true means a not-signed-on error yields an empty reply instead of a sign-on
            // window.
            CheckForUserEmulation(parameters.ContainsKey("connection") ? (Connection)parameters["connection"] : App.UIHelper.CurrentTEControl.Connection, true);
            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Re-reads the work areas without offering sign-on, rechecks the radio buttons and stores
        /// the office code on the queried connection. CurrentPcc keeps its old value when the reply
        /// is empty or no code can be parsed.
        /// </summary>
        [PluginInvokedMethod(Command = "RefreshAreaSwitcherAndPcc")]
        public Dictionary<string, object> RefreshAreaSwitcherAndPcc(IPlugin plugin, Dictionary<string, object> parameters)
        {
            var connection = default(Connection);
            if (parameters.ContainsKey("Connection"))
            {
                connection = (Connection)parameters["Connection"];
            }
            else
            {
                connection = App.UIHelper.CurrentTEControl.Connection;
            }

            var results = this.GetWorkAreaResponse(connection, true);
            if (results.Count > 0)
            {
                this.RefreshAreas(results, connection);
                string pcc = GetCurrentPcc(results);
                
                if (!string.IsNullOrEmpty(pcc))
                {
                    // The office code is written to the connection that was queried.
                    connection.HostUserSettings.CurrentPcc = pcc;
                }
            }

            var retVal = new Dictionary<string, object>();
            return (retVal);
        }

        [PluginInvokedMethod(Command = "EnsureUserIsEmulated")]
        public Dictionary<string, object> EnsureUserIsEmulated(IPlugin plugin, Dictionary<string, object> parameters)
        {
            // The key is required: a missing key throws KeyNotFoundException and a non-bool value
            // throws InvalidCastException before any entry is sent.
            var preventSignOnAttempt = (bool)parameters["PreventSignOnAttempt"];

            var connection = default(Connection);
            if (parameters.ContainsKey("Connection"))
            {
                connection = (Connection)parameters["Connection"];
            }
            else
            {
                connection = App.UIHelper.CurrentTEControl.Connection;
            }

            CheckForUserEmulation(connection,preventSignOnAttempt);

            var retVal = new Dictionary<string, object>();
            return (retVal);
        }

        /// <summary>
        /// areaLine ends as the last line containing " ACTIVE" (case-insensitive through ToUpper),
        /// because each later match overwrites it. Returns an empty string when no line qualifies
        /// or neither pattern matches.
        /// </summary>
        internal static string GetCurrentPcc(List<string> responseLines)
        {
            string pcc = string.Empty;
            string areaLine = string.Empty;
            foreach (var line in responseLines)
            {
                if (line.ToUpper().Contains(" ACTIVE"))
                {
                    areaLine = line;
                }
            }

            if (!string.IsNullOrEmpty(areaLine))
            {
                // Group 2 follows five alphanumerics, a slash and an optional space, and must be
                // followed by whitespace. For example, "ABC12/ QR7 B ACTIVE" gives "QR7".
                Regex r = new Regex(@"^[a-z0-9]{5}/(\s){0,1}([a-z0-9]{3,4})\s", RegexOptions.IgnoreCase);
                Match m = r.Match(areaLine);
                if (m.Success)
                {
                    pcc = m.Groups[2].ToString();
                }
                else
                {
                    // Fallback for lines that do not start with the five-character form. Group 3
                    // sits between a two-letter prefix with slash and an area letter A–E before
                    // ACTIVE. For example, " XY/ QR7 C ACTIVE" gives "QR7".
                    Regex r2 = new Regex(@"(\s){1,2}[a-z]{2}/(\s){0,1}([a-z0-9]{3,4})\s{1,2}[abcde]\sACTIVE", RegexOptions.IgnoreCase);
                    Match m2 = r2.Match(areaLine);
                    if (m2.Success)
                    {
                        pcc = m2.Groups[3].ToString();
                    }
                }

            }
            return pcc;
        }

        internal void CheckForUserEmulation(bool preventSignOnAttempt)
        {
            CheckForUserEmulation(App.UIHelper.CurrentTEControl.Connection, preventSignOnAttempt);
        }

        /// <summary>
        /// Nothing happens when the reply is empty, which covers a null connection and a
        /// not-signed-on error. Otherwise the buttons are refreshed, and the dialog opens only if
        /// no office code was parsed and the setting allows it.
        /// </summary>
        internal void CheckForUserEmulation(Connection connection, bool preventSignOnAttempt)
        {
            var results = GetWorkAreaResponse(connection, preventSignOnAttempt);

            if (results.Count > 0)
            {
                RefreshAreas(results, connection);
                string pcc = GetCurrentPcc(results);

                if (string.IsNullOrEmpty(pcc) && Properties.Settings.Default.AutoDisplayEmulationWindow)
                  {
                      LaunchEmulationDialog(connection);
                  }
            }
       }
    
        private List<string> GetWorkAreaResponse(bool preventSignOnAttempt)
        {
            return GetWorkAreaResponse(App.UIHelper.CurrentTEControl.Connection, preventSignOnAttempt);
        }
        /// <summary>
        /// Returns an empty list for a null connection or a not-signed-on error. Any other
        /// exception from SendEntry reaches the caller.
        /// </summary>
        private List<string> GetWorkAreaResponse(Connection connection, bool preventSignOnAttempt)
        {
            var results = new List<string>();

            if (connection != null)
            {
                try
                {
                  var responseLines = connection.SendEntry("OP/W*");
                  results = responseLines.ToList ();
                }
                catch (DesktopUserNotSignedOnException)
                {
                    // The modal sign-on window runs only when allowed, but the list stays empty
                    // afterwards, so callers skip their refresh for this call.
                    if (!preventSignOnAttempt)
                    {
                        var signOnWindow = new SignOnWindow(connection);
                        signOnWindow.ShowDialog();
                    }
                }
             }
              
            return results.ToList();
        }
    
        private void RefreshAreas(List<string> results)
        {
            RefreshAreas(results, App.UIHelper.CurrentTEControl.Connection);
        }

        /// <summary>
        /// Uses the first line that contains "ACTIVE" (case-sensitive) at an index above 2. The
        /// area letter is the character two places before it, so in "... B ACTIVE" the letter is
        /// "B". The letter goes to general storage as ACTIVE_AREA and to the shared dictionary, and
        /// the matching button is checked in each terminal window on the same connection type.
        /// Letters other than A–E are stored but check no button.
        /// </summary>
        private void RefreshAreas(List<string> results, Connection connection)
        {
            foreach (var result in results)
            {
                if (result.Contains("ACTIVE"))
                {
                    int pos = result.IndexOf("ACTIVE");
                   
                    // Skipping an index of 2 or less keeps Substring in range. For example,
                    // "ACTIVE" at index 2 is passed over and the scan moves to the next line.
                    if (pos > 2)
                    {
                        pos -= 2;
                        var area = result.Substring(pos, 1);
                        App.HostContainer.StoreValueInGeneralStorage("ACTIVE_AREA", area);

                        var connectionId = connection.ConnectionType.Id;
                        ConnectionAreaSwitcherDictionary.ModifySelectedAreaIntoConnection(connectionId, area);
                        //Iterate Smarpoint windows to reselect the Area
                        foreach (SmartpointWindow window in App.SmartpointWindows)
                        {
                            if (window is SmartTerminalWindow)
                            {
                                // Only windows whose connection type id equals the refreshed
                                // connection's are touched, so windows on other connections keep
                                // their selection.
                                var windowConnection = Helper.GetWindowConnection((SmartTerminalWindow)window);

                                //Check if window is the same connection
                                if (windowConnection.ConnectionType.Id == connectionId)
                                {
                                 //Check if the area switcher has been loaded in this window
                                 if (window.CustomBottomPanel != null)
                                 { 
                                    var areaSwitcherControl = Helper.GetAreaSwitcherControl(window);
                                    if (areaSwitcherControl != null)
                                    {
                                        if (area == "A")
                                        {
                                            areaSwitcherControl.AreaA.IsChecked = true;
                                        }
                                        else if (area == "B")
                                        {
                                            areaSwitcherControl.AreaB.IsChecked = true;
                                        }
                                        else if (area == "C")
                                        {
                                            areaSwitcherControl.AreaC.IsChecked = true;
                                        }
                                        else if (area == "D")
                                        {
                                            areaSwitcherControl.AreaD.IsChecked = true;
                                        }
                                        else if (area == "E")
                                        {
                                            areaSwitcherControl.AreaE.IsChecked = true;
                                        }
                                    }
                                  }
                                }
                            }
                        }

                        // Stops after the first usable ACTIVE line, so later lines cannot override
                        // it.
                        break;
                    }
                }
                
            }
        }
        
        private void LaunchEmulationDialog()
        {
            LaunchEmulationDialog(App.UIHelper.CurrentTEControl.Connection);
        }

        /// <summary>
        /// The owner is the window holding the current terminal control, even when another
        /// connection is passed; a non-SmartpointWindow owner becomes null. A plain Window is used
        /// when the window settings file is missing. Otherwise the host creates and registers an
        /// "EmulationDialog" window. EmulationForm sizes itself from its grid in its constructor,
        /// so these sizes come from there. ShowDialog blocks until the form closes this window.
        /// </summary>
        private void LaunchEmulationDialog(Connection connection)
        {
            var parentWindow = Window.GetWindow(App.UIHelper.CurrentTEControl) as SmartpointWindow;
            var emulationDialog = new EmulationForm(connection);
            var wnd = default(Window);

            if (!App.UIHelper.WindowSettingsFile.Exists)
            {
                 wnd = new Window();
            }
            else
            {
                wnd = SmartpointWindow.CreateControl("EmulationDialog");
                App.UIHelper.RegisterUIElement(wnd);
            }
            wnd.ResizeMode = ResizeMode.NoResize;
            wnd.Title = TranslationManager.Instance.Translate("EMULATION_DIALOG_WINDOW_TITLE").ToString();

            wnd.Content = emulationDialog;
            wnd.Width = emulationDialog.Width;
            wnd.Height = emulationDialog.Height + 60;
            wnd.Owner = parentWindow;
            wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            wnd.ShowDialog();
        }

        void TerminalCommunication_TerminalConnectionSuccessful(object sender, TerminalEventArgs e)
        {
            // The as-cast yields null when the sender is not a terminal window.
            // AddAreaSwitcherControl still queries and registers in that case.
            var terminalWindow = e.Sender as SmartTerminalWindow;
            var terminal = e.TEControl;
            AddAreaSwitcherControl(terminalWindow, terminal);
        }

        /// <summary>
        /// Each call creates a new control and adds it to the window's bottom panel only when both
        /// the window and the panel exist. It always registers the control with the shared
        /// dictionary.
        /// </summary>
        private void AddAreaSwitcherControl(SmartTerminalWindow terminalWindow, TEControl terminal)
        {
            var areaSwitcherControl = new AreaSwitcherControl();

            if (terminalWindow != null)
            {
                var panel = ((SmartpointWindow)terminalWindow).CustomBottomPanel;

                if (panel != null)
                {
                    panel.Children.Add(areaSwitcherControl);
                    ExtensionMethods.Refresh(terminalWindow);
                }
            }

            // The query goes to the current terminal's connection, not to the terminal passed in.
            var results = GetWorkAreaResponse(true);
            if (results.Count > 0)
            {
                RefreshAreas(results);
                // Only the current terminal may open the emulation dialog, so a connection
                // completing in a background window does not raise it.
                if (terminal == App.UIHelper.CurrentTEControl)
                {
                    string pcc = GetCurrentPcc(results);

                    if (string.IsNullOrEmpty(pcc) && Properties.Settings.Default.AutoDisplayEmulationWindow)
                    {
                        LaunchEmulationDialog();
                    }
                }
            }


            ConnectionAreaSwitcherDictionary.AddAreaSwitcherControl(terminalWindow, areaSwitcherControl);


        }

        void TerminalCommunication_TerminalResponse(object sender, TerminalEventArgs e)
        {
            // The entry is upper-cased here, so StartsWith("S") and StartsWith("HMCT") match any
            // casing the user typed.
            var entry = e.TerminalEntry.ToUpper();


            if (entry.Equals("OP/W*", StringComparison.OrdinalIgnoreCase))
            {
                // A work area display typed by the user is parsed from its own reply; no extra
                // entry is sent.
                this.RefreshAreas(e.TerminalResponse.ToList ());
            }
            else if (entry.StartsWith("S"))
            {
                // Group 1 catches emulation entries such as "SEM/QR7/AG", and group 2 catches area
                // switches such as "SB". The ^ anchors only the first alternative and the $ only
                // the second, so any S-entry ending in SA–SE also matches group 2.
                Regex r = new Regex(@"^(SEM/.*)|(SA|SB|SC|SD|SE)$", RegexOptions.IgnoreCase);
                Match m = r.Match(entry);
                if (m.Success)
                {
                    // Passing false lets a not-signed-on error open the sign-on window.
                    var results = GetWorkAreaResponse(false);
                    if (results.Count > 0)
                    {
                        // Only area switches refresh the buttons and the booking file; an
                        // emulation entry goes straight to the office code step.
                        if (m.Groups[2].Success)
                         {
                           RefreshAreas(results);
                           var parameters = new Dictionary<string, object>();
                           try
                           {
                              App.HostContainer.InvokePluginCommand("REFRESHBOOKINGFILE", parameters, this);
                           }
                           catch (Exception ex){
                              // The failure is only logged, so the office code step below still
                              // runs.
                              Tracing.LogWarning("PNRViewer plugin not installed. Error when invoking REFRESHBOOKINGFILE command.\n" + ex.Message);

                           }

                        }

                        string pcc = GetCurrentPcc(results);

                        // When no code is found but the setting is off, the else branch writes the
                        // empty string to CurrentPcc.
                        if (string.IsNullOrEmpty(pcc) && Properties.Settings.Default.AutoDisplayEmulationWindow)
                        {
                            LaunchEmulationDialog();
                        }
                        else
                        {
                            App.UIHelper.CurrentTEControl.Connection.HostUserSettings.CurrentPcc = pcc;
                        }
                    }
                   
                }
            }
            else if (entry.StartsWith("HMCT"))
            {
                App.UIHelper.CurrentTEControl.Connection.HostUserSettings.RefreshHmct();
            }
        }

        /// <summary>
        /// The area is looked up for the window raising the event. An area outside A–E, such as an
        /// empty string, leaves every button as it was.
        /// </summary>
        void UIHelper_TerminalConnectionChanged(object sender, TerminalConnectionChangedArgs e)
        {
                var area = ConnectionAreaSwitcherDictionary.GetSelectedAreaIntoConnection(sender as SmartTerminalWindow);
                var areaSwitcherControl = Helper.GetAreaSwitcherControl(sender as SmartTerminalWindow);

                 if (areaSwitcherControl != null)
                 {
                     if (area == "A")
                     {
                         areaSwitcherControl.AreaA.IsChecked = true;
                     }
                     else if(area =="B")
                     {
                         areaSwitcherControl.AreaB.IsChecked = true;
                     }
                     else if (area == "C")
                     {
                         areaSwitcherControl.AreaC.IsChecked = true;
                     }
                     else if (area == "D")
                     {
                         areaSwitcherControl.AreaD.IsChecked = true;
                     }
                     else if (area == "E")
                     {
                         areaSwitcherControl.AreaE.IsChecked = true;
                     }
                }

            
        }

        /// <summary>
        /// Window creation is tracked only from the point the host reports ready.
        /// </summary>
        void HostContainer_SmartpointReady(object sender, HostContainerEventArgs e)
        {
            App.UIHelper.CreateSmartpointWindow += new EventHandler<EventArgs>(UIHelper_CreateSmartpointWindow);
        }

        void UIHelper_CreateSmartpointWindow(object sender, EventArgs e)
        {
            // Non-terminal windows are ignored. A new terminal window gets a control paired with
            // whichever terminal control is current.
            var terminalWindow = sender as SmartTerminalWindow;

            if (terminalWindow != null)
            {              
                var terminal = App.UIHelper.CurrentTEControl;

                AddAreaSwitcherControl(terminalWindow, terminal);
            }
        }
    }
}
