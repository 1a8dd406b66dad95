/*
 * Wraps one process-wide TraceSource. Each Trace method formats its message with the invariant
 * culture, writes it at its level and flushes at once. Hosts attach listeners and lower the level
 * filter through AddListener and SetSwitchLevel.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Fenvato.Smartpoint.Marketplace.Core
{
    /// <summary>
    /// Trace source of the marketplace client ("Fenvato.Smartpoint.Marketplace"); the host adds
    /// listeners and sets the level.
    /// </summary>
    public static class MpTracing
    {
        /// <summary>
        /// Starts at Warning, so TraceVerbose and TraceInfo output is dropped until SetSwitchLevel
        /// lowers the filter.
        /// </summary>
        private static readonly TraceSource Source = new TraceSource("Fenvato.Smartpoint.Marketplace", SourceLevels.Warning);

        public static void TraceVerbose(string format, params object[] args)
        {
            Write(TraceEventType.Verbose, Format(format, args));
        }

        public static void TraceInfo(string format, params object[] args)
        {
            Write(TraceEventType.Information, Format(format, args));
        }

        public static void TraceWarning(string format, params object[] args)
        {
            Write(TraceEventType.Warning, Format(format, args));
        }

        public static void TraceError(Exception exception, string format, params object[] args)
        {
            // The exception text, stack trace included, follows on its own line.
            Write(TraceEventType.Error, Format(format, args) + (exception == null ? string.Empty : Environment.NewLine + exception));
        }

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

        private static string Format(string format, object[] args)
        {
            // Without arguments the format is returned as is, so braces in a plain message need no
            // escaping. With arguments, a format that does not match them throws FormatException.
            return args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
        }

        private static void Write(TraceEventType type, string message)
        {
            Source.TraceEvent(type, 0, message);
            // Flushing after every event keeps buffered listeners such as file writers current.
            Source.Flush();
        }
    }
}
