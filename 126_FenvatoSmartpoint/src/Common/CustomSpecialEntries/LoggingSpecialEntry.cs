/*
 * Turns diagnostic tracing on or off for three trace sources and stores the choice in the saved
 * LoggingOn setting. Every run first removes existing listeners from all three sources. Turning on
 * sets their levels to Verbose and attaches listeners that share one collection; the change
 * handler appends each addition to that collection to the Smartpoint log file. Turning off leaves
 * no listeners attached and lowers only the Tracing switch, to Error.
 */
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Properties;
using Fenvato.Smartpoint.Logging;
using Fenvato.Smartpoint.Marketplace.Core;
using Fenvato.TravelData.Helpers;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    internal class LoggingSpecialEntry : ISpecialEntry
    {
        private bool turnOn;
        /// <summary>
        /// Collection handed to each new listener. Items added to it are what LogCollectionChanged
        /// writes to disk.
        /// </summary>
        private readonly ObservableCollection<string> log = new ObservableCollection<string>();

        public LoggingSpecialEntry(bool turnOn)
        {
            this.turnOn = turnOn;
        }

        public bool Execute()
        {
            // Failures while clearing or messaging the terminal are swallowed, so the tracing and
            // settings changes still happen and the command still returns true.
            try
            {
                Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.ClearContent(Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.CurrentTEControl, true);
            }
            catch
            {
            }

            // we have to remove listeners because .Net tracing classes keep listeners past a logout/login.
            string response = string.Empty;
            Tracing.RemoveAllListeners();
            MpTracing.RemoveAllListeners();
            TraveldataTracing.traceSource.Listeners.Clear();

            if (turnOn == true)
            {
                Tracing.SetSwitchLevel(SourceLevels.Verbose);
                TraveldataTracing.traceSource.Switch.Level = SourceLevels.Verbose;
                Tracing.AddListener(new LoggingTraceListener(log));
                var index = TraveldataTracing.traceSource.Listeners.Add(new LoggingTraceListener(log));
                MpTracing.SetSwitchLevel(SourceLevels.Verbose);
                MpTracing.AddListener(new LoggingTraceListener(log));
                // Subscribing links additions to the shared collection, and so the listeners'
                // output, to the file writer below.
                log.CollectionChanged += LogCollectionChanged;
                Settings.Default.LoggingOn = true;
                response = "Logging has been turned on.";
            }
            else
            {
                // Only the Tracing switch is lowered. The MpTracing and TravelData source levels
                // keep their earlier values, but no listeners remain on them after the removal
                // above.
                Tracing.SetSwitchLevel(SourceLevels.Error);
                Settings.Default.LoggingOn = false;
                response = "Logging has been turned off.";
            }

            // Saving persists LoggingOn beyond the current session.
            Settings.Default.Save();

            try
            {
                Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.ShowMessageInTerminal(response, Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.CurrentTEControl);
            }
            catch
            {
            }

            return true;
        }

        private void LogCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Events that carry no new items, such as removals or a reset, write nothing.
            if (e.NewItems != null)
            {
                string tracePath = TracingHelper.GetSmartpointLogPath();
                string traceFilePath = TracingHelper.GetSmartpointLogFilePath();

                // Creates the log folder when it is missing, so the FileStream below can open the
                // file inside it.
                if (!Directory.Exists(tracePath))
                {
                    DirectoryInfo di = Directory.CreateDirectory(tracePath);
                }

                // FileMode.Append creates the file if it is absent and writes at its end. The
                // stream is opened and closed for each change, and items are written as they are,
                // with no separator added.
                using (var sw = new StreamWriter(new FileStream(traceFilePath, FileMode.Append)))
                {
                    foreach (var item in e.NewItems.Cast<string>())
                    {
                        sw.Write(item);
                    }
                }
            }
        }
    }
}
