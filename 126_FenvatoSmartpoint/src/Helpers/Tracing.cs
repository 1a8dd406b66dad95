/*
 * Sends all program logging through one static TraceSource whose default level is Warning. Verbose
 * and information messages are therefore dropped unless the configuration or SetSwitchLevel lowers
 * the threshold. Each Log method pairs an event type with a TraceEventNumber id, then writes and
 * flushes at once. Listeners can be added or cleared at run time.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>
    /// The program's trace log: one trace source ("Fenvato.Smartpoint", configured in the
    /// application config) that the program and its plug-ins write to. Event ids follow
    /// <see cref="TraceEventNumber"/>.
    /// </summary>
    public static class Tracing
    {
        /// <summary>
        /// The Warning level given here applies only when the configuration names no switch for
        /// this source.
        /// </summary>
        private static readonly TraceSource Source = new TraceSource("Fenvato.Smartpoint", SourceLevels.Warning);

        public static void LogVerbose(string message)
        {
            Write(TraceEventType.Verbose, TraceEventNumber.None, message);
        }

        public static void LogInformation(string message)
        {
            // Information events carry the Transaction id, not a generic information id.
            Write(TraceEventType.Information, TraceEventNumber.Transaction, message);
        }

        public static void LogWarning(string message)
        {
            Write(TraceEventType.Warning, TraceEventNumber.Warning, message);
        }

        public static void LogError(Exception exception, string message)
        {
            // A null exception logs only the message. Otherwise the exception's ToString,
            // including its stack trace, follows on a new line.
            Write(TraceEventType.Error, TraceEventNumber.Error, message + (exception == null ? string.Empty : Environment.NewLine + exception));
        }

        public static void LogError(Exception exception, string format, params object[] arguments)
        {
            // With no arguments the format is logged as is, so braces in it are not parsed and
            // cannot cause a FormatException.
            LogError(exception, arguments == null || arguments.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, arguments));
        }

        /// <summary>
        /// Changes which events the trace source lets through.
        /// </summary>
        public static void SetSwitchLevel(SourceLevels level)
        {
            Source.Switch.Level = level;
        }

        public static void AddListener(TraceListener listener)
        {
            Source.Listeners.Add(listener);
        }

        public static void RemoveAllListeners()
        {
            Source.Listeners.Clear();
        }

        private static void Write(TraceEventType type, TraceEventNumber id, string message)
        {
            Source.TraceEvent(type, (int)id, message);
            // Flushing after each event keeps the log current if the process ends abruptly, at the
            // cost of one flush per message.
            Source.Flush();
        }
    }
}
