/*
 * Provides a set of ISpecialEntry commands, each a small class whose constructor stores its
 * arguments in fields and whose Execute performs one action and returns true on every path it
 * completes. Most actions go through the UIHelper.Instance singleton, reading the current TE
 * control or user control and writing text to a terminal, and a few go through CoreHelper.Instance
 * for plugins, the TravelData database file and restarting. The message-building entries append
 * one formatted resource string per value, each followed by Environment.NewLine, and then send the
 * whole text to the terminal in one call.
 */
using System;
using System.Globalization;
using System.IO;

using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    using DoubleTEControl = Fenvato.Smartpoint.Controls.DoubleTEControl;
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    /// <summary>
    /// This is just an example of a very simple special entry.
    /// Shows the given side panel with the name of the side in it.
    /// </summary>
    internal class ShowPanelSpecialEntry : ISpecialEntry
    {
        /// <summary>
        /// Text that is written in large type inside the panel.
        /// </summary>
        private string side;
        /// <summary>
        /// Which of the four side panels receives the content and is then shown.
        /// </summary>
        private Panels panel;

        public ShowPanelSpecialEntry(string side, Panels panel)
        {
            this.side = side;
            this.panel = panel;
        }

        public bool Execute()
        {
            // Builds a fresh white grid holding one centered 48-point TextBlock with the side
            // text, so each run replaces the panel's earlier content instead of adding to it.
            System.Windows.Controls.Grid newContent = new System.Windows.Controls.Grid();
            newContent.Background = System.Windows.Media.Brushes.White;
            newContent.Children.Add(new System.Windows.Controls.TextBlock(new System.Windows.Documents.Run(this.side))
            {
                FontSize = 48,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                VerticalAlignment = System.Windows.VerticalAlignment.Center
            });

            // A Panels value other than the four handled cases changes no panel content, but the
            // ShowPanel call below still runs with that value.
            switch (this.panel)
            {
                case Panels.Left:
                    UIHelper.Instance.CurrentSmartpointUserControl.LeftPanel.Content = newContent;
                    break;
                case Panels.Top:
                    UIHelper.Instance.CurrentSmartpointUserControl.TopPanel.Content = newContent;
                    break;
                case Panels.Right:
                    UIHelper.Instance.CurrentSmartpointUserControl.RightPanel.Content = newContent;
                    break;
                case Panels.Bottom:
                    UIHelper.Instance.CurrentSmartpointUserControl.BottomPanel.Content = newContent;
                    break;
            }

            // The panel is shown on the user control reached through CurrentTEControl, while the
            // content above was assigned through CurrentSmartpointUserControl.
            UIHelper.Instance.ShowPanel(UIHelper.Instance.CurrentTEControl.SmartpointUserControl, this.panel);

            // After the panel is shown, only a line break is written to the current terminal.
            UIHelper.Instance.AddMessageInTerminal(Environment.NewLine, UIHelper.Instance.CurrentTEControl, true);
            return true;

        }
    }

    /// <summary>
    /// This is just an example of a very simple special entry.
    /// Show the location and the content of the window settings file.
    /// </summary>
    internal class ShowWindowsLocationsFileSpecialEntry : ISpecialEntry
    {
        public ShowWindowsLocationsFileSpecialEntry()
        {
        }

        public bool Execute()
        {
            string message = string.Empty;
            // The message starts with a resource string followed by the full path of the window
            // settings file, whether or not that file exists.
            message += "#<TRANS_ID-157277>" + UIHelper.Instance.WindowSettingsFile.FullName + Environment.NewLine;
            message += Environment.NewLine;

            // When the file exists, its entire text is read into the message; an I/O error while
            // reading is not caught here and reaches the caller.
            if (File.Exists(UIHelper.Instance.WindowSettingsFile.FullName) == true)
            {
                message += File.ReadAllText(UIHelper.Instance.WindowSettingsFile.FullName) + Environment.NewLine;
                UIHelper.Instance.ShowMessageInTerminal(message, UIHelper.Instance.CurrentTEControl, true);
            }
            else
            {
                // When the file is missing, the message has the path and a different resource
                // string instead of file content.
                message += "#<TRANS_ID-157304>" + Environment.NewLine;
                UIHelper.Instance.ShowMessageInTerminal(message, UIHelper.Instance.CurrentTEControl, true);
            }
            return true;

        }
    }

    /// <summary>
    /// This is just an example of a very simple special entry.
    /// Show Information about the Terminal
    /// </summary>
    internal class TerminalSpecialEntry : ISpecialEntry
    {
        private Fenvato.Smartpoint.Controls.TEControl teControl;
        public TerminalSpecialEntry(Fenvato.Smartpoint.Controls.TEControl teControl)
        {
            this.teControl = teControl;
        }

        public bool Execute()
        {
            // The as cast gives null when there is no parent window or it is not an
            // ISmartTerminalWindow; the message then stays empty and that empty text is still sent
            // to the terminal.
            ISmartTerminalWindow parentWindow = UIHelper.Instance.GetParentWindow(this.teControl) as ISmartTerminalWindow;
            string message = string.Empty;

            if (parentWindow != null)
            {
                message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-157345>", parentWindow.SmartpointUserControl.TEConfiguration.Id) + Environment.NewLine;
                message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-157366>", parentWindow.SmartpointUserControl.TEConfiguration.AllowWidthResize.ToString()) + Environment.NewLine;
                message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-157415>", parentWindow.SmartpointUserControl.TEConfiguration.ConnectionType) + Environment.NewLine;
                message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-157460>", parentWindow.SmartpointUserControl.TEConfiguration.Font) + Environment.NewLine;
                message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-157485>", parentWindow.SmartpointUserControl.TEConfiguration.FontWeight.ToString()) + Environment.NewLine;
                message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-157522>", parentWindow.SmartpointUserControl.TEConfiguration.PrimaryCrypticLanguage) + Environment.NewLine;
                message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-157583>", parentWindow.SmartpointUserControl.TEConfiguration.SecondaryCrypticLanguage) + Environment.NewLine;
                // Size is turned into text with the invariant culture, while the surrounding
                // format string uses the current culture.
                message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-157648>", parentWindow.SmartpointUserControl.TEConfiguration.Size.ToString(CultureInfo.InvariantCulture)) + Environment.NewLine;
                message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-157673>", parentWindow.SmartpointUserControl.TEConfiguration.Title) + Environment.NewLine;
                // This name comes from the user control's own parent window lookup, not from the
                // lookup on teControl above.
                message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-157700>", parentWindow.SmartpointUserControl.GetParentWindow().Name) + Environment.NewLine;
            }

            UIHelper.Instance.ShowMessageInTerminal(message, this.teControl);
            return true;

        }
    }

    /// <summary>
    /// This is just an example of a very simple special entry.
    /// Opens a window holding a rich text box.
    /// </summary>
    internal class TestRTBSpecialEntry : ISpecialEntry
    {
        public TestRTBSpecialEntry()
        {
        }

        public bool Execute()
        {
            System.Windows.Window wind = new System.Windows.Window();
            // Each run opens a new window holding a RichTextBox; Show does not block, so Execute
            // returns as soon as the window is open.
            wind.Content = new System.Windows.Controls.RichTextBox();
            wind.Show();
            return true;

        }
    }

    /// <summary>
    /// This is just an example of a very simple special entry.
    /// Show Information about the Terminal
    /// </summary>
    internal class ThisSpecialEntry : ISpecialEntry
    {
        private Fenvato.Smartpoint.Controls.TEControl teControl;
        public ThisSpecialEntry(Fenvato.Smartpoint.Controls.TEControl teControl)
        {
            this.teControl = teControl;
        }

        public bool Execute()
        {
            // The tab and most values come from CurrentTEControl, while the available line count
            // and parent window name use the stored teControl, so the two sources can refer to
            // different controls.
            CloseableTabItem tab = UIHelper.Instance.CurrentTEControl.DoubleTEControl.CloseableTabItem;

            string message = string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-157755>", UIHelper.Instance.CurrentTEControl.Guid) + Environment.NewLine;
            message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-157794>", UIHelper.Instance.CurrentTEControl.Connection) + Environment.NewLine;
            message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-157835>", UIHelper.Instance.CurrentTEControl.IsConnected.ToString(CultureInfo.InvariantCulture)) + Environment.NewLine;
            // The tab object itself is formatted, which uses its ToString, and its Header is
            // formatted on the next line.
            message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-157866>", tab) + Environment.NewLine;
            message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-157915>", tab.Header) + Environment.NewLine;
            message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-157968>", UIHelper.Instance.GetLinesAvailableInTE(this.teControl)) + Environment.NewLine;
            message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-158019>", UIHelper.Instance.GetParentWindow(this.teControl).Name) + Environment.NewLine;
            message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-158042>", UIHelper.Instance.CurrentTEControl.TerminalMode) + Environment.NewLine;


            UIHelper.Instance.ShowMessageInTerminal(message, this.teControl, true);
            return true;

        }
    }

    /// <summary>
    /// This is just an example of a very simple special entry.
    /// Show Information about the available time for the last transaction
    /// </summary>
    internal class TimeSpecialEntry : ISpecialEntry
    {
        private Fenvato.Smartpoint.Controls.TEControl teControl;
        public TimeSpecialEntry(Fenvato.Smartpoint.Controls.TEControl teControl)
        {
            this.teControl = teControl;
        }

        public bool Execute()
        {
            // Two durations are compared: the one kept by the connection's communication factory
            // statistics and a local one taken from this control's own timestamps. The cast throws
            // InvalidCastException if the factory is of another type. Example: sent at
            // 10:00:00.100 and received at 10:00:00.350 gives 250 ms locally; a response stamp
            // earlier than the send stamp gives a negative value.
            TimeSpan ResponseTime = ((Fenvato.TravelData.Factory.CommunicationFactory)this.teControl.Connection.CommunicationFactory).Statistics.ResponseTime;
            TimeSpan LocalResponseTime = this.teControl.LastResponseReceived - this.teControl.LastEntrySent;

            string message = "#<TRANS_ID-158077>" + teControl.LastEntry;
            message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-158114>", ResponseTime.TotalMilliseconds);
            message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-158185>", LocalResponseTime.TotalMilliseconds);
            // The "HH:mm:ss.fffffff" pattern prints 24-hour time with seven fractional digits, so
            // 1:05 PM plus 0.25 s prints as 13:05:00.2500000.
            message += "#<TRANS_ID-158272>" + this.teControl.LastEntrySent.ToString("HH:mm:ss.fffffff");
            message += "#<TRANS_ID-158346>" + this.teControl.LastResponseReceived.ToString("HH:mm:ss.fffffff");

            UIHelper.Instance.ShowMessageInTerminal(message, this.teControl);
            return true;

        }
    }

    /// <summary>
    /// Switch a plugin.
    /// </summary>
    internal class TogglePluginSpecialEntry : ISpecialEntry
    {
        /// <summary>
        /// Full entry text; its first 13 characters are skipped and the rest is read as the plugin
        /// index.
        /// </summary>
        private string format;
        private Fenvato.Smartpoint.Controls.TEControl teControl;

        public TogglePluginSpecialEntry(string format, Fenvato.Smartpoint.Controls.TEControl teControl)
        {
            this.format = format;
            this.teControl = teControl;
        }

        public bool Execute()
        {
            // Substring sits outside the try block, so a format shorter than 13 characters throws
            // ArgumentOutOfRangeException to the caller; exactly 13 characters gives an empty
            // index and the wrong-format message.
            string indexString = this.format.Substring(13);

            if (indexString.Length > 0)
            {
                try
                {
                    // int.Parse uses the current culture; non-numeric text raises FormatException
                    // and a value beyond Int32 raises OverflowException, and both are caught
                    // below. An indexer that throws ArgumentOutOfRangeException is caught as an
                    // ArgumentException.
                    int pluginIndex = int.Parse(indexString);
                    var plugin = Fenvato.Smartpoint.Helpers.Core.CoreHelper.Instance.Plugins[pluginIndex] as HostPlugin;
                    // An entry that is not a HostPlugin is left untouched, yet the done message is
                    // still shown.
                    if (plugin != null)
                    {
                        // Flips IsEnabled, so running the same index twice restores the first
                        // state.
                        plugin.IsEnabled = !plugin.IsEnabled;
                    }
                    UIHelper.Instance.ShowMessageInTerminal(Smartpoint.Properties.NonLocalizableResources.DONE_MESSAGE, this.teControl);
                    return true;
                }
                catch (ArgumentException)
                {
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
            }

            // Reached both for an empty index and after any of the three caught exceptions.
            UIHelper.Instance.ShowMessageInTerminal(Smartpoint.Properties.NonLocalizableResources.WRONG_FORMAT_MESSAGE, this.teControl);
            return true;

        }
    }

    /// <summary>
    /// Shows information about the TravelData database.
    /// </summary>
    internal class TraveldataSpecialEntry : ISpecialEntry
    {
        private Fenvato.Smartpoint.Controls.TEControl teControl;

        public TraveldataSpecialEntry(Fenvato.Smartpoint.Controls.TEControl teControl)
        {
            this.teControl = teControl;
        }

        public bool Execute()
        {
            string message = string.Empty;
            // GetData returns null when "TOOLNAME" was never set on the domain, and string.Format
            // then puts an empty string in its place.
            string asm = (string)AppDomain.CurrentDomain.GetData("TOOLNAME");
            message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-158401>", asm) + Environment.NewLine;
            FileInfo database = Fenvato.Smartpoint.Helpers.Core.CoreHelper.Instance.TravelDataDatabaseFile;
            // An existing database adds its path, creation date and time, and last write date; a
            // missing one adds only its path under a different resource string.
            if (database.Exists == true)
            {
                message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-158456>", database.FullName) + Environment.NewLine;
                message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-158501>", database.CreationTime.ToShortDateString(), database.CreationTime.ToLongTimeString()) + Environment.NewLine;
                message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-158540>", database.LastWriteTime.ToLongDateString()) + Environment.NewLine;
            }
            else
            {
                message += string.Format(CultureInfo.CurrentCulture, "#<TRANS_ID-158583>", database.FullName) + Environment.NewLine;
            }

            UIHelper.Instance.ShowMessageInTerminal(message, this.teControl);
            return true;
        }
    }

    /// <summary>
    /// Restart Smartpoint
    /// </summary>
    internal class RestartSpecialEntry : ISpecialEntry
    {
        public RestartSpecialEntry()
        {
        }

        public bool Execute()
        {
            // Execute returns true only once RestartSmartpoint has returned to it.
            Fenvato.Smartpoint.Helpers.Core.CoreHelper.Instance.RestartSmartpoint();
            return true;
        }
    }
}
