using System;
using System.Diagnostics;

namespace Fenvato.HostAccess.Helpers
{
    /// <summary>
    /// Writes the host access trace through the "Fenvato.HostAccess" trace source, configured in the
    /// application configuration file like any other trace source.
    /// </summary>
    internal static class HostAccessTracing
    {
        private static readonly TraceSource Source = new TraceSource("Fenvato.HostAccess", SourceLevels.Warning);

        internal static void WriteExceptionError(Exception exception, string message)
        {
            Source.TraceEvent(TraceEventType.Error, (int)TraceEventNumber.Error, "{0}: {1}", message, exception);
        }

        internal static void WriteWarning(string message)
        {
            Source.TraceEvent(TraceEventType.Warning, (int)TraceEventNumber.Warning, message);
        }

        internal static void WriteInformation(string message)
        {
            Source.TraceEvent(TraceEventType.Information, (int)TraceEventNumber.Transaction, message);
        }

        internal static void WriteVerbose(string message)
        {
            Source.TraceEvent(TraceEventType.Verbose, (int)TraceEventNumber.Transaction, message);
        }
    }
}
