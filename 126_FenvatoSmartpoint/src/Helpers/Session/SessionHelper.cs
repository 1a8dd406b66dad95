using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Helpers.Session
{
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    /// <summary>
    /// Helper class for the Smartpoint session
    /// </summary>
    public class SessionHelper
    {

        /// <summary>
        /// private constructor
        /// </summary>
        private SessionHelper()
        {
            
        }

        /// <summary>
        /// Created eagerly when the class is first touched, so every caller shares one instance;
        /// the private constructor prevents any other.
        /// </summary>
        private static SessionHelper instance = new SessionHelper();

        public static SessionHelper Instance
        {
            get
            {
                return instance;
            }
        }


        /// <summary>
        /// Checks whether the command entered is an emulation command
        /// </summary>
        public bool IsEmulationCommand(string format)
        {
            // Create a new Regex.
            Regex regex = new Regex(Constants.EmulationCommand, RegexOptions.IgnoreCase);
            // Match finds the pattern anywhere in the entry, not only at its start, unless the
            // pattern in Constants anchors it.
            Match match = regex.Match(format);

            if (match.Success)
                return true;

            // Not an emulation
            return false;
        }


        /// <summary>
        /// Here the connection's communication factory decides, so the result can differ from the
        /// pattern overload above.
        /// </summary>
        public bool IsEmulationCommand(string format, TEControl terminalControl)
        {
            SessionedCommunicationFactory cf = terminalControl.Connection.CommunicationFactory;
            return cf.IsEmulationCommand(format);
        }

        /// <summary>
        /// Handles the emulation process including host response
        /// </summary>
        /// <param name="format"></param>
        /// <param name="terminalControl"></param>
        internal void ProcessEmulationEntry(string format, TEControl terminalControl)
        {
            SessionedCommunicationFactory cf = terminalControl.Connection.CommunicationFactory;
            // Every asterisk is removed before sending, wherever it appears in the entry.
            ReadOnlyCollection<string> responseLines = cf.SendTerminalCommand(format.Replace("*", ""));

            // determine whether the emulation has been successful            
            bool isSuccess = false;

            // test for the parameter error message
            if (responseLines.Any(p => p.StartsWith("***PARM ERROR")))
            {
                // A parameter error reply still counts as success here, so settings are refreshed
                // and the emulated event fires for it too.
                isSuccess = true;
            }
            else
            {
                // test for emulation success responses
                if (responseLines[0].StartsWith(Constants.EmulationTestHostResponse) ||
                    responseLines[0].StartsWith(Constants.EmulationProductionHostResponse) ||
                    responseLines[0].StartsWith(Constants.EmulationSandboxHostResponse) ||
                    responseLines[0].StartsWith(Constants.EmulationAlternateHostResponse))

                {
                    // Only the first line is tested against the host replies, and an empty
                    // response would throw here because only the error check above tolerates zero
                    // lines.
                    isSuccess = true;
                }
            }

            // update the state of the session 
            if (isSuccess)
            {
                // Settings and booking file are refreshed before the event is raised, so handlers
                // see the new emulated state.
                CoreHelper.Instance.UpdateHostUserSettingsAndBookingFile(terminalControl.Connection);
                CoreHelper.Instance.RaiseOnUserEmulated(terminalControl);
            }

            // show the host response
            UIHelper.Instance.ShowHostResponseLinesInTEControl(responseLines, terminalControl);
        }

        /// <summary>
        /// Handles the signoff process including host response
        /// </summary>
        /// <param name="format"></param>
        /// <param name="terminalControl"></param>
        internal void ProcessSignOffEntry(string format, TEControl terminalControl)
        {
            SessionedCommunicationFactory cf = terminalControl.Connection.CommunicationFactory;
            ReadOnlyCollection<string> responseLines = cf.SendTerminalCommand(format);
            // Sign-off counts as successful only when some reply line starts with this text;
            // otherwise the session state is left as it was.
            if (responseLines.Any(p => p.StartsWith("HASTA LUEGO")))
            {
                // Settings are reset before the displayed PCC is cleared and the signed-off event
                // is raised, so handlers see an empty session.
                terminalControl.Connection.HostUserSettings.ResetSettings();
                CoreHelper.Instance.UpdateDisplayCurrentPCC(terminalControl.Connection, null);
                CoreHelper.Instance.RaiseOnUserSignedOff(terminalControl);
            }

            // show the host response
            UIHelper.Instance.ShowHostResponseLinesInTEControl(responseLines, terminalControl);
        }

        /// <summary>
        /// Handles the Work Area process including host response
        /// </summary>
        /// <param name="format"></param>
        /// <param name="terminalControl"></param>
        internal void ProcessWorkAreaInfoEntry(string format, TEControl terminalControl)
        {
            SessionedCommunicationFactory cf = terminalControl.Connection.CommunicationFactory;
            ReadOnlyCollection<string> responseLines = cf.SendTerminalCommand(format);
            // Refresh happens only when a Smartpoint user control is attached, whatever the host
            // replied.
            if (terminalControl.SmartpointUserControl != null)
            {
                CoreHelper.Instance.UpdateHostUserSettingsAndBookingFile(terminalControl.Connection);
            }

            // show the host response
            UIHelper.Instance.ShowHostResponseLinesInTEControl(responseLines, terminalControl);
        }
    }
}
