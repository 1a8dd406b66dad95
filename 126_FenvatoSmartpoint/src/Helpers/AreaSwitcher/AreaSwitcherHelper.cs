namespace Fenvato.Smartpoint.Helpers.AreaSwitcher
{
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Controls;
    using Fenvato.Smartpoint.Controls.Enumerators;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.PNR;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.Properties;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;
    using System.Windows.Controls;

    /// <summary>
    /// This class serves as a singleton to define helper methods to manage the availability of the areas switcher plugin to the user
    /// </summary>
    internal class AreaSwitcherHelper
    {
        #region Constants and Fields

        /// <summary>
        /// Area regex to define the structure to fill to reach a certain area
        /// </summary>
        private const string WorkAreaCommandRegex = @"^(S(?<area>A|B|C|D|E))$";

        /// <summary>
        /// Area regex to define the structure to fill to reach a certain area for garrino
        /// </summary>
        private const string WorkAreaCommandForGarrinoRegex = @"^(S(?<area>A|B|C|D|E|F))$";

        /// <summary>
        /// Connection the emulation dialog was last opened for
        /// </summary>
        private Fenvato.Smartpoint.Common.Connection connectionFromEmulationDialog;

        /// <summary>
        /// The singleton instance
        /// </summary>
        private static readonly AreaSwitcherHelper areaSwitcherHelper = new AreaSwitcherHelper();
        #endregion Constants and Fields

        #region Constructors and Destructors

        /// <summary>
        /// Prevents a default instance of the <see cref="AreaSwitcherHelper"/> class from being created to avoid direct instance
        /// </summary>
        private AreaSwitcherHelper()
        {
        }

        #endregion Constructors and Destructors

        #region Public Properties

        /// <summary>
        /// This property defines the singleton instance to access all the helper functions
        /// </summary>
        internal static AreaSwitcherHelper Instance
        {
            get
            {
                // Created once by the static field initializer, so every caller shares the
                // emulation connection stored in this instance.
                return AreaSwitcherHelper.areaSwitcherHelper;
            }
        }

        #endregion Public Properties

        #region Public Methods and Operators

        /// <summary>
        /// Sends attempt command to change workarea
        /// </summary>
        /// <param name="newArea">The new area.</param>
        /// <param name="terminalControl">Target terminal control</param>
        /// <returns>ChangeWorkAreaResponse</returns>
        public ChangeWorkAreaResponse ChangeToWorkArea(string newArea, TEControl terminalControl)
        {
            SessionedCommunicationFactory communicationFactory = terminalControl.Connection.CommunicationFactory;
            
            ChangeWorkAreaResponse response = communicationFactory.ChangeWorkArea(newArea);

            // The session is replaced only when the host reports no error; on error the previous
            // session information is kept.
            if (String.IsNullOrEmpty(response.ErrorText))
            {
                terminalControl.Connection.HostUserSettings.CurrentSession = response.SessionInformation;
            }

            return response;
        }

        /// <summary>
        /// Extract the workarea from the given format. May be "S A", "SAE T", etc.
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public string GetAreaFromFormat(string format)
        {
            // The pattern is anchored and allows no spaces: "SB" or "sb" gives "B", while any
            // other text, including spaced or longer entries, gives an empty string.
            string AreaHelper = @"^(S(?<area>A|B|C|D|E))$";
            // Area F is accepted only when the connection last passed to the emulation dialog is
            // Garrino; before any dialog has opened, the five-area pattern applies.
            if (connectionFromEmulationDialog != null)
            {
                AreaHelper = connectionFromEmulationDialog.ConnectionType.Gds == TravelData.Gds.Garrino ? @"^(S(?<area>A|B|C|D|E|F))$" : @"^(S(?<area>A|B|C|D|E))$";
            }
         
            Regex regexArea = new Regex(AreaHelper, RegexOptions.IgnoreCase);
            Match match = regexArea.Match(format);
            return match.Groups["area"].Value;
        }

        /// <summary>
        /// Extract the workarea from the given format. May be "S A", "SAE T", etc.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="terminalControl">Target terminal control</param>
        /// <returns></returns>
        public string GetAreaFromFormat(string format, TEControl terminalControl)
        {
            SessionedCommunicationFactory communicationFactory = terminalControl.Connection.CommunicationFactory;
            // The rule comes from this terminal's own connection, not from the connection last
            // used by the emulation dialog.
            return communicationFactory.GetAreaFromFormat(format);
        }

        /// <summary>
        /// Check if a given command entered in the terminal control represents a workarea change
        /// </summary>
        /// <param name="terminalEntry">The terminal entry</param>
        /// <returns>if entry is for work area change</returns>
        public bool IsWorkAreaChange(string terminalEntry)
        {
            // Uses the same anchored pattern as GetAreaFromFormat, so only an exact entry such as
            // "SC" counts as an area change.
            string AreaHelper = @"^(S(?<area>A|B|C|D|E))$";
            if (connectionFromEmulationDialog != null)
            {
                AreaHelper = connectionFromEmulationDialog.ConnectionType.Gds == TravelData.Gds.Garrino ? @"^(S(?<area>A|B|C|D|E|F))$" : @"^(S(?<area>A|B|C|D|E))$";
            }
         
            Regex regexArea = new Regex(AreaHelper, RegexOptions.IgnoreCase);

            Match match = regexArea.Match(terminalEntry);
            return match.Success;
        }

        /// <summary>
        /// Check if a given command entered in the terminal control represents a workarea change
        /// </summary>
        /// <param name="terminalEntry">The terminal entry</param>
        /// <param name="terminalControl">Target terminal control</param>
        /// <returns>if entry is for work area change</returns>
        public bool IsWorkAreaChange(string terminalEntry, TEControl terminalControl)
        {
            SessionedCommunicationFactory communicationFactory = terminalControl.Connection.CommunicationFactory;
            return communicationFactory.IsWorkAreaChange(terminalEntry);
        }

        /// <summary>
        /// Opens the emulation dialog.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="teminalControl">Terminal Control on which emulation dialog is to be opened.</param>
        public void OpenEmulationDialog(Common.Connection connection, TEControl teminalControl)
        {
            // The dialog opens only when the AutoDisplayEmulationWindow setting is on and the
            // current PCC is empty or is not the agency PCC; the dialog result is not used here.
            if ((string.IsNullOrEmpty(connection.HostUserSettings.CurrentPcc) ||
                !connection.HostUserSettings.IsAgencyPseudoCityCode()) &&
                Settings.Default.AutoDisplayEmulationWindow)
            {
                if (teminalControl != null)
                {
                    EmulationResult result = this.LaunchEmulationDialog(connection, teminalControl.SmartTerminalWindow, teminalControl);
                }
                else
                {
                    EmulationResult result = this.LaunchEmulationDialog(connection, null, teminalControl);
                }
                
            }
        }

        /// <summary>
        /// Sets the state of work area.
        /// </summary>
        /// <param name="area"> active area string</param>
        /// <param name="spuc">active smart point user control</param>
        /// <param name="currentState">The current state.</param>
        public void SetWorkareaState(string area, SmartpointUserControl spuc, WorkAreaStates currentState)
        {
            // Area names that match no case are ignored, and the F state is written only for Garrino
            // connections.
            switch (area)
            {
                case "S A":
                    spuc.WorkAreaAState = currentState;
                    break;
                case AreaHelper.WORK_AREA_B:
                    spuc.WorkAreaBState = currentState;
                    break;
                case AreaHelper.WORK_AREA_C:
                    spuc.WorkAreaCState = currentState;
                    break;
                case AreaHelper.WORK_AREA_D:
                    spuc.WorkAreaDState = currentState;
                    break;
                case AreaHelper.WORK_AREA_E:
                    spuc.WorkAreaEState = currentState;
                    break;
                case AreaHelper.WORK_AREA_F:
                    if (spuc.Connection.ConnectionType.Gds == TravelData.Gds.Garrino)
                    {
                        spuc.WorkAreaFState = currentState;
                    }
                    break;
                default:
                    break;
            }
        }

        #endregion Public Methods and Operators

        /// <summary>
        /// Checks if is area active.
        /// </summary>
        /// <param name="workarea">The workarea.</param>
        /// <param name="connection">The connection.</param>
        /// <returns>returns if connection is active in the given workarea</returns>
        internal bool IsAreaActive(string workarea, Common.Connection connection)
        {
            // A null connection counts as inactive; the area comparison is ordinal and
            // case-sensitive.
            return connection != null && connection.HostUserSettings.CurrentWorkArea == workarea;
        }

        /// <summary>
        /// Launches the emulation dialog.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="parentWindow">The parent window.</param>
        /// <returns>Emulation dialog result</returns>
        internal EmulationResult LaunchEmulationDialog(Common.Connection connection, Common.ISmartpointWindow parentWindow)
        {
            // Always targets the terminal control that is current at the time of the call.
            return this.LaunchEmulationDialog(connection, parentWindow, UIHelper.Instance.CurrentTEControl);
        }

        /// <summary>
        /// Launches the emulation dialog.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="parentWindow">The parent window.</param>
        /// <returns>Emulation dialog result</returns>
        internal EmulationResult LaunchEmulationDialog(Common.Connection connection, Common.ISmartpointWindow parentWindow,TEControl targetTerminal)
        {
            EmulationForm emulationForm = new EmulationForm(targetTerminal);
            Common.ISmartDialogWindow emulationWindow = UIHelper.Instance.CreateNewSmartDialogWindow(SmartpointWindowTypes.ConsolidatedHistoryDialog);
            EmulationResult emulationResult = EmulationResult.OperationWasCanceled;
            // Stored before showing the dialog so that the closed handler and the area patterns
            // work with this connection.
            connectionFromEmulationDialog = connection;
            // Each launch creates a new window, so each window gets exactly one Closed handler.
            emulationWindow.Closed += EmulationWindowClosed;
            // If the window is already loaded, nothing is shown and the result stays
            // OperationWasCanceled.
            if (!emulationWindow.IsLoaded)
            {
                emulationWindow.ResizeMode = System.Windows.ResizeMode.NoResize;
                emulationWindow.Title = Properties.Resources.EMULATION_DIALOG_WINDOW_TITLE;
                emulationWindow.Content = emulationForm;
                emulationWindow.SizeToContent = SizeToContent.WidthAndHeight;
                emulationWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                // The owner comes from the parent window passed in.
                emulationWindow.Owner = UIHelper.Instance.GetOwnerWindow(parentWindow);
              
                Nullable<bool> blah = emulationWindow.ShowDialog();
                // The outcome is read from the form, not from the ShowDialog return value.
                emulationResult = emulationForm.Result;
            }

            return emulationResult;


        }

        private void EmulationWindowClosed(object sender, EventArgs e)
        {
            // Refreshes the booking file of the emulated connection and then that of the current
            // terminal, since the two can differ.
            BookingFile bf = PnrHelper.Instance.RefreshCurrentBookingFile(connectionFromEmulationDialog);
            BookingFile bfnew = PnrHelper.Instance.RefreshCurrentBookingFile();
        }

        /// <summary>
        /// Processes the work area entry command entry.
        /// </summary>
        /// <param name="newArea">The new area.</param>
        /// <param name="terminalControl">The Terminal control to process.</param>
        internal void ProcessWorkAreaEntry(string newArea, TEControl terminalControl)
        {
            // Order matters: switch the area, show any error and stop, then show the host text,
            // update bookings, plugins and the panel, and raise the change event last.
            ChangeWorkAreaResponse response = Instance.ChangeToWorkArea(newArea, terminalControl);
           
            //response shouldn't be null. Checking to avoid obvious exception situations. 
            if (response != null)
            {
                //if there was an error, show error message and return.
                if (!String.IsNullOrEmpty(response.ErrorText))
                {
                    UIHelper.Instance.ShowMessageInTerminal(response.ErrorText, terminalControl, true);
                    return;
                }

                //Show messages..like area switched etc.
                string returnText = response.InformationalText;
                // The keep-alive token is part of the host text and is stripped so that it is not
                // shown to the agent.
                returnText = returnText.Replace(SessionToken.KEEP_SESSION_ALIVE_TOKEN, string.Empty);
                UIHelper.Instance.ShowMessageInTerminal(returnText, terminalControl, true, false);

                // No agent PCC and a city code equal to the sign-on city mean the new area is not
                // emulating, so the emulation dialog is offered if the setting allows it.
                if (String.IsNullOrEmpty(response.SessionInformation.ActiveArea.AgentPcc) &&
                    response.SessionInformation.ActiveArea.CityCode == response.SessionInformation.ActiveArea.SignOnCity &&
                    Settings.Default.AutoDisplayEmulationWindow)
                {
                    switch (Instance.LaunchEmulationDialog(terminalControl.Connection, terminalControl.SmartTerminalWindow, terminalControl))
                    {
                        // Only a successful emulation refreshes HCMT and the booking file; failure
                        // or cancel leaves them unchanged.
                        case EmulationResult.EmulationSucceeded:
                            CoreHelper.Instance.UpdateHcmtAndBookingFile(terminalControl.Connection);
                            break;
                        case EmulationResult.EmulationFailed:
                            break;
                        case EmulationResult.OperationWasCanceled:
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // The area is already usable, so its booking is made active before HCMT and
                    // the booking file are refreshed.
                    AchBookingHelper.Instance.MakeBookingActive();
                    CoreHelper.Instance.UpdateHcmtAndBookingFile(terminalControl.Connection);
                }

                if (response.SessionInformation.ActiveArea != null)
                {
                    //For Garrino, plugins are turned off while the area is in multi access Japan mode.
                    if (UIHelper.Instance.CurrentTEControl.Gds == TravelData.Gds.Garrino)
                    {
                        // Decided by the current terminal control's system, not by the terminal
                        // passed in; plugins stay off while the Garrino area is in multi access
                        // Japan mode, and other systems leave plugin state unchanged.
                        if (response.SessionInformation.ActiveArea.IsInMuliAccessJapanMode)
                        {
                            PluginDisablerHelper.Instance.TurnOffPlugins();
                        }
                        else
                        {
                            PluginDisablerHelper.Instance.TurnOnPlugins();
                        }
                    }
                }
            
                // A full refresh also re-checks whether Smartpoint is enabled, and it runs before
                // the change event so that handlers see the updated panel.
                Instance.UpdateAreaSwitcherPanel(terminalControl.Connection, true);
                CoreHelper.Instance.RaiseOnWorkareaChanged(terminalControl);
            }
        }

        /// <summary>
        ///  Refreshes current Pcc by parsing latest agency Pcc from Host response
        /// </summary>
        /// <param name="connection">The conncetion to refresh pcc</param>
        internal void RefreshCurrentPcc(Common.Connection connection)
        {
            CoreHelper.Instance.UpdateHostUserSettingsAndBookingFile(connection);
        }

        /// <summary>
        /// Selects the area.
        /// </summary>
        /// <param name="area">The area.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="terminalControl">The Terminal control to process.</param>
        internal void SelectArea(string area, Common.Connection connection, TEControl terminalControl)
        {
            // No command is sent for a null connection or when the area is already current.
            if (connection != null)
            {
                if (area != connection.HostUserSettings.CurrentWorkArea)
                {
                    // The command is built from the terminal control's connection, while the
                    // comparison above uses the connection argument.
                    SessionedCommunicationFactory communicationFactory = terminalControl.Connection.CommunicationFactory;
                    string command = communicationFactory.GetChangeWorkAreaCommand(area);
                    CoreHelper.Instance.SendHostCommand(command, terminalControl, true);
                }
            }
        }

        /// <summary>
        /// Updates the area switcher panel.
        /// </summary>
        /// <param name="connection"> A connection to Host in which the Smart point User control lies.</param>
        internal void UpdateAreaSwitcherPanel(Common.Connection connection, bool updateAllAreas = false)
        {
            
            // Every user control on this connection is updated, because each one shows its own
            // area indicators.
            ReadOnlyCollection<SmartpointUserControl> smartpointUserControls = UIHelper.Instance.GetSmartpointUserControlsByConnection(connection);

            if (smartpointUserControls != null)
            {
                foreach (SmartpointUserControl spuc in smartpointUserControls)
                {
                    WorkAreaStates currentState;
                    // Partial refresh updates only the control's current area from its booking
                    // file: none gives NotEmulated, an empty one EmulatedWithNoPnr, otherwise
                    // EmulatedWithPnr.
                    if (!(updateAllAreas))
                    {
                        if (spuc.PnrViewerControl.BookingFile != null)
                        {
                            if (spuc.PnrViewerControl.BookingFile.BookingFileContainsNoData)
                            {
                                currentState = WorkAreaStates.EmulatedWithNoPnr;
                            }
                            else
                            {
                                currentState = WorkAreaStates.EmulatedWithPnr;
                            }
                        }
                        else
                        {
                            currentState = WorkAreaStates.NotEmulated;
                        }

                        this.SetWorkareaState(spuc.CurrentWorkArea, spuc, currentState);
                    }
                    else
                    {
                        // Full refresh takes every area from the session; PNR data outranks
                        // emulation, so an area that is emulating and has a PNR shows
                        // EmulatedWithPnr.
                        foreach (SessionAreaInformation area in connection.HostUserSettings.CurrentSession.Areas)
                        {
                            currentState = WorkAreaStates.NotEmulated;
                            if (area.CurrentPnrHaveData)
                            {
                                currentState = WorkAreaStates.EmulatedWithPnr;
                            }
                            else if (area.IsEmulating)
                            {
                                currentState = WorkAreaStates.EmulatedWithNoPnr;
                            }

                            this.SetWorkareaState(area.Name, spuc, currentState);
                        }
                    }

                    // Sixth-area visibility follows the session on both paths.
                    spuc.IsSixthWorkAreaVisible = connection.HostUserSettings.CurrentSession.IsSixthWorkAreaVisible;
                }

                // Runs once per call, after all controls are updated, only for a full refresh and
                // only when some controls were found.
                if (updateAllAreas)
                {
                     // Check if Smartpoint usage is still enabled or not.
                    this.CheckSmartpointEnabled(connection);
                }
            }
        }

        /// <summary>
        /// Checks the service bureau smart point enabled.
        /// </summary>
        internal void CheckSmartpointEnabled()
        {
            this.CheckSmartpointEnabled(Helpers.UI.UIHelper.Instance.CurrentTEControl.Connection);
        }

        /// <summary>
        /// Checks the service bureau smart point enabled.
        /// </summary>
        internal void CheckSmartpointEnabled(Common.Connection connection)
        {
            // Only the agent case shuts the application down; service bureau and network sign-ons
            // get a warning and keep running.
            bool isAgentStillEnabled = this.IsAbleToUseSmartpoint(connection);
            //Service Bureau agents will not have signOnDepartmentCode
            string SignOnCity = connection.HostUserSettings.CurrentSession.ActiveArea.SignOnCity;
            string SignonDepartmentCode = connection.HostUserSettings.CurrentSession.ActiveArea.SignOnDepartmentCode;

            if (!isAgentStillEnabled)
            {
                // Service bureau sign-ons are recognised by city alone, because they carry no
                // department code.
                if (SignOnCity == Smartpoint.Constants.OfficeIdentifiers.ServiceBureau)
                {
                    UIHelper.Instance.ShowMessageBox(Properties.Resources.SERVICEBUREAU_SMARTPOINT_NOT_ENABLED, MessageBoxImage.Warning);
                }
                else if (SignOnCity == Smartpoint.Constants.OfficeIdentifiers.InternalNetwork ||
                    SignOnCity == Smartpoint.Constants.OfficeIdentifiers.ExternalNetwork ||
                    SignonDepartmentCode == Smartpoint.Constants.OfficeIdentifiers.WoodingDeAmicis)
                {
                    UIHelper.Instance.ShowMessageBox(Properties.Resources.FENVATO_SMARTPOINT_NOT_ENABLED, MessageBoxImage.Warning);
                }
                else // for Agent
                {
                    UIHelper.Instance.ShowMessageBox(Properties.Resources.AGENT_SMARTPOINT_NOT_ENABLED, MessageBoxImage.Warning);
                    CoreHelper.Instance.Shutdown();
                }
                
            }
        } 

        #region Private Methods
        // Check smartpoint enabled of agency and agents
        private bool IsAbleToUseSmartpoint(Common.Connection connection)
        {
            // Missing agency information or missing AAA and AAT information counts as enabled;
            // otherwise the indicator must be exactly true.
            AgencyInformation agencyInformation = connection.HostUserSettings.CurrentAgencyInformation;
            bool isAgencyEnabled = true;

            if (agencyInformation != null)
            {
                if (agencyInformation.AAAandAATInformation != null &&
                    agencyInformation.AAAandAATInformation.SmartpointEnabledIndicator != true)
                {
                    isAgencyEnabled = false;
                }
            }

            return isAgencyEnabled;
        }
        #endregion
    }
}
