/*
 * Writes activation log entries through one shared TraceSource, with event id 0 for information,
 * 2000 for warnings and 3000 for errors, flushing after every entry so output reaches the
 * configured listeners at once.
 */
using System.Web.Services;
using System.Diagnostics;

namespace Fenvato.Activation.Client
{
	public static class Tracing
	{
		private static TraceSource traceSource = new TraceSource("Fenvato.Activation.Client");

		public static void LogInformation(string message)
		{
			traceSource.TraceEvent(TraceEventType.Information, 0, message);
			traceSource.Flush();
		}

		public static void LogWarning(string message)
		{
			traceSource.TraceEvent(TraceEventType.Warning, 2000, message);
			traceSource.Flush();
		}

		public static void LogError(string method, string error)
		{
			traceSource.TraceEvent(TraceEventType.Error, 3000, "Error in method {0}: {1}", method, error);
			traceSource.Flush();
		}
	}
}
