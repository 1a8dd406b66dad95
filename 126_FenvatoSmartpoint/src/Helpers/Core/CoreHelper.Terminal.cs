using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Threading;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Helpers.Core
{
    /// <summary>
    /// The members of the container that work on the terminals and windows. Their state lives in
    /// <see cref="Terminals"/>, which is only touched when a terminal is used.
    /// </summary>
    public partial class CoreHelper
    {
        /// <summary>
        /// Gets the connections to the reservation hosts and the terminal entry notifications.
        /// </summary>
        public TerminalCommunicationHelper TerminalCommunication
        {
            get { return Shared.Communication ?? (Shared.Communication = new TerminalCommunicationHelper()); }
        }

        /// <summary>
        /// Gets or sets the debug window (#DEBUG).
        /// </summary>
        public DebugWindow dbgWindow
        {
            get { return Terminals.DebugWindow; }
            set { Terminals.DebugWindow = value; }
        }

        /// <summary>
        /// Gets the position of each terminal in its screen history.
        /// </summary>
        public Dictionary<TEControl, int> HistoryCommandsIndex
        {
            get { return Terminals.HistoryIndex; }
        }

        /// <summary>
        /// Gets the screens kept for each terminal, oldest first.
        /// </summary>
        public Dictionary<TEControl, List<CommandHistory>> TEContentHistory
        {
            get { return Terminals.ContentHistory; }
        }

        /// <summary>
        /// Gets whether a window of the program is visible.
        /// </summary>
        public bool IsSmartPointVisible
        {
            get
            {
                return Application.Current != null && Terminals.AnyWindowShown(Application.Current.Windows);
            }
        }

        /// <summary>
        /// Sends <paramref name="command"/> to the host through <paramref name="terminal"/>, as if
        /// it had been typed there.
        /// </summary>
        public void SendHostCommand(string command, TEControl terminal, bool showInTerminal)
        {
            this.SendHostCommand(command, terminal, showInTerminal, true);
        }

        /// <summary>
        /// Sends <paramref name="command"/> to the host through <paramref name="terminal"/> and
        /// shows it there.
        /// </summary>
        public void SendHostCommand(string command, TEControl terminal)
        {
            this.SendHostCommand(command, terminal, true);
        }

        /// <summary>
        /// Sends <paramref name="command"/>, built by the search form <paramref name="label"/>, to
        /// the host through <paramref name="terminal"/>; the log tells which form sent it.
        /// </summary>
        public void SendHostCommand(string command, TEControl terminal, bool showInTerminal, string label)
        {
            Tracing.LogInformation(label + ": " + command);
            this.SendHostCommand(command, terminal, showInTerminal, true);
        }

        /// <summary>
        /// Sends <paramref name="command"/> to the host through <paramref name="terminal"/>; shown
        /// on its screen when <paramref name="showInTerminal"/>, kept in its command history when
        /// <paramref name="addToHistory"/>.
        /// </summary>
        public void SendHostCommand(string command, TEControl terminal, bool showInTerminal, bool addToHistory)
        {
            TEControl target = terminal ?? UIHelper.Instance.CurrentTEControl;
            if (target == null)
            {
                throw new CoreHelperException("There is no terminal to send the entry " + command + " to.");
            }

            if (showInTerminal)
            {
                UIHelper.Instance.AddMessageInTerminal(this.SOM + command, target, false);
            }

            LastTerminalCommandTime = DateTime.Now;
            IdleTriggered = false;
            target.HandleReturnKeyPress(TEControl.Enter.Normal, addToHistory, command);
        }

        /// <summary>
        /// Sends a Return on <paramref name="terminal"/> (the entry on its screen goes to the host).
        /// </summary>
        public void SendReturnnKeyPress(TEControl terminal)
        {
            terminal.HandleReturnKeyPress(TEControl.Enter.Normal, string.Empty);
        }

        /// <summary>
        /// Lets the dispatcher run the work queued so far (rendering, input) before going on.
        /// </summary>
        public void DoEvents()
        {
            if (Application.Current == null)
            {
                return;
            }

            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Func<object, object>(f =>
            {
                ((DispatcherFrame)f).Continue = false;
                return null;
            }), frame);
            Dispatcher.PushFrame(frame);
        }

        /// <summary>
        /// Writes a line to the trace log and to the debug window when it is open.
        /// </summary>
        public void DebugWrite(string message)
        {
            Tracing.LogVerbose(message);
            if (Terminals.DebugWindow != null)
            {
                Terminals.DebugWindow.WriteLine(message);
            }
        }

        /// <summary>
        /// The GTID, PCC and city of the connection of <paramref name="terminal"/>.
        /// </summary>
        public GtidInformation GetGtidInformation(TEControl terminal)
        {
            if (terminal == null || terminal.Connection == null)
            {
                return null;
            }

            var connectionType = terminal.Connection.ConnectionType;
            return new GtidInformation
            {
                Gtid = Instrumentation_GetGtid(connectionType),
                Pcc = terminal.Connection.HostUserSettings.CurrentPcc,
                City = terminal.Connection.HostUserSettings.SignOnCity
            };
        }

        private static string Instrumentation_GetGtid(ConnectionType connectionType)
        {
            return Fenvato.Smartpoint.Instrumentation.ConnectionsDataManager.Instance.GetGtid(connectionType);
        }

        /// <summary>
        /// Keeps the screen <paramref name="terminal"/> shows now in its history, after the screens
        /// it went back from.
        /// </summary>
        public void UpdateCommandHistory(TEControl terminal)
        {
            List<CommandHistory> history;
            if (!Terminals.ContentHistory.TryGetValue(terminal, out history))
            {
                history = new List<CommandHistory>();
                Terminals.ContentHistory[terminal] = history;
            }

            int index;
            if (Terminals.HistoryIndex.TryGetValue(terminal, out index) && index < history.Count - 1)
            {
                history.RemoveRange(index + 1, history.Count - index - 1);
            }

            history.Add(new CommandHistory
            {
                Content = terminal.TerminalRTB.Document,
                TimeStamp = DateTime.Now,
                TerminalEntry = terminal.LastEntry,
                TEControl = terminal,
                TerminalMode = terminal.TerminalMode,
                ScrollPosition = terminal.TerminalRTB.VerticalOffset,
                CaretPosition = terminal.TerminalRTB.CaretPosition
            });

            if (history.Count > Terminals.MaximumScreens)
            {
                history.RemoveAt(0);
            }

            Terminals.HistoryIndex[terminal] = history.Count - 1;
            this.RaiseOnCommandHistoryHasChanged(terminal);
        }

        /// <summary>
        /// The screen before the one <paramref name="terminal"/> shows; null at the oldest.
        /// </summary>
        public CommandHistory GetPreviousCommandInHistory(TEControl terminal)
        {
            return MoveInHistory(terminal, -1);
        }

        /// <summary>
        /// The screen after the one <paramref name="terminal"/> shows; null at the newest.
        /// </summary>
        public CommandHistory GetNextCommandInHistory(TEControl terminal)
        {
            return MoveInHistory(terminal, 1);
        }

        public void RemoveCommandHistory(TEControl terminal)
        {
            Terminals.ContentHistory.Remove(terminal);
            Terminals.HistoryIndex.Remove(terminal);
        }

        private static CommandHistory MoveInHistory(TEControl terminal, int step)
        {
            List<CommandHistory> history;
            int index;
            if (terminal == null || !Terminals.ContentHistory.TryGetValue(terminal, out history) || !Terminals.HistoryIndex.TryGetValue(terminal, out index))
            {
                return null;
            }

            int newIndex = index + step;
            if (newIndex < 0 || newIndex >= history.Count)
            {
                return null;
            }

            Terminals.HistoryIndex[terminal] = newIndex;
            return history[newIndex];
        }

        /// <summary>
        /// Raises OnSignOnWindowOpening; true when a subscriber handled it (marked it Handled), showing
        /// its own sign-on window instead of the program's.
        /// </summary>
        public bool HasAnyoneProcessedSignOnWindow()
        {
            SignOnResult signOnResult;
            return this.HasAnyoneProcessedSignOnWindow(out signOnResult);
        }

        /// <summary>
        /// As <see cref="HasAnyoneProcessedSignOnWindow()"/>, with how the subscriber's sign-on window
        /// ended (None when it showed none).
        /// </summary>
        public bool HasAnyoneProcessedSignOnWindow(out SignOnResult signOnResult)
        {
            var arguments = new SignOnHelperEventArgs();
            this.RaiseSignOnWindowOpening(UIHelper.Instance.CurrentTEControl, arguments);
            signOnResult = arguments.SignOnResult;
            return arguments.Handled;
        }

        /// <summary>
        /// Shows the current PCC of <paramref name="settings"/> on the terminal windows of
        /// <paramref name="connection"/>; no settings clears it.
        /// </summary>
        public void UpdateDisplayCurrentPCC(Connection connection, HostUserSettings settings)
        {
            string pcc = settings == null ? string.Empty : settings.CurrentPcc;
            foreach (ISmartTerminalWindow window in UIHelper.Instance.SmartTerminalWindows)
            {
                if (window.SmartpointUserControl != null && window.SmartpointUserControl.Connection == connection)
                {
                    window.SmartpointUserControl.DisplayableCurrentPcc = pcc;
                }
            }
        }

        public void ClearDisplayCurrentPCC(Connection connection)
        {
            this.UpdateDisplayCurrentPCC(connection, null);
        }

        /// <summary>
        /// After a work area change: reloads the home city (HMCT) of the connection and refreshes
        /// the booking file shown.
        /// </summary>
        public void UpdateHcmtAndBookingFile(Connection connection)
        {
            connection.HostUserSettings.RefreshHmct();
            this.InvokePluginCommand("REFRESHBOOKINGFILE", new Dictionary<string, object>());
        }

        /// <summary>
        /// After a sign-on or emulation: reloads the session, PCC and home city of the connection
        /// and refreshes the booking file shown.
        /// </summary>
        public void UpdateHostUserSettingsAndBookingFile(Connection connection)
        {
            UIHelper.Instance.RefreshPCC(connection);
            this.UpdateDisplayCurrentPCC(connection, connection.HostUserSettings);
            this.InvokePluginCommand("REFRESHBOOKINGFILE", new Dictionary<string, object>());
        }

        /// <summary>
        /// Opens the window of the TCP/IP host connections.
        /// </summary>
        public bool OpenTCPIPConnectionsWindow(bool updateConnections)
        {
            return this.TerminalCommunication.OpenTCPIPConnectionWindow(updateConnections);
        }

        /// <summary>
        /// Starts a program of the installation folder.
        /// </summary>
        public void RunExe(FileInfo program)
        {
            if (!program.Exists)
            {
                UIHelper.Instance.ShowMessageBox(program.Name + " was not found.", MessageBoxImage.Warning);
                return;
            }

            Process.Start(new ProcessStartInfo(program.FullName) { WorkingDirectory = program.DirectoryName });
        }

        /// <summary>
        /// Closes the program.
        /// </summary>
        public void Shutdown()
        {
            Application.Current.Shutdown();
        }

        public void RestartSmartpoint()
        {
            this.RestartSmartpoint(false);
        }

        /// <summary>
        /// Starts a new copy of the program and closes this one; <paramref name="softwareRendering"/>
        /// switches the new copy to software rendering.
        /// </summary>
        public void RestartSmartpoint(bool softwareRendering)
        {
            if (softwareRendering)
            {
                Properties.Settings.Default.SoftwareRenderingOnly = true;
                Properties.Settings.Default.Save();
            }

            Process.Start(Process.GetCurrentProcess().MainModule.FileName);
            Application.Current.Properties["ShowDialogAtShutdown"] = false;
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Puts every user setting back to its default and restarts.
        /// </summary>
        public void ResetAllSettings()
        {
            Properties.Settings.Default.Reset();
            Properties.Settings.Default.Save();
            this.ResetWindowsPositionsAndSettings();
        }

        /// <summary>
        /// Deletes the user window layout and restarts with the default one.
        /// </summary>
        public void ResetWindowsPositionsAndSettings()
        {
            this.RaiseResetToFactoryDefaults();
            if (UIHelper.Instance.WindowSettingsFile.Exists)
            {
                UIHelper.Instance.WindowSettingsFile.Delete();
            }

            this.RestartSmartpoint();
        }

        /// <summary>
        /// The state of the terminals, kept apart so the plug-in host does not need WPF.
        /// </summary>
        private static class Terminals
        {
            internal const int MaximumScreens = 50;
            internal static readonly Dictionary<TEControl, int> HistoryIndex = new Dictionary<TEControl, int>();
            internal static readonly Dictionary<TEControl, List<CommandHistory>> ContentHistory = new Dictionary<TEControl, List<CommandHistory>>();
            internal static DebugWindow DebugWindow;

            // Kept out of the container's own lambdas, whose shared cache class must load without
            // WPF (the plug-in loading runs without it).
            internal static bool AnyWindowShown(WindowCollection windows)
            {
                return windows.OfType<Window>().Any(w => w.IsVisible && w.WindowState != WindowState.Minimized);
            }
        }
    }

    /// <summary>
    /// An error of the host container (a storage key that is missing, no terminal to send to).
    /// </summary>
    public class CoreHelperException : HostContainerException
    {
        public CoreHelperException(string message)
            : base(message)
        {
        }
    }
}
