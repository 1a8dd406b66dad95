/*
 * Writes the library's diagnostic output: factory errors, warnings, failed requests and completed
 * transactions. Every method traces through one shared TraceSource and flushes right away.
 * WriteTransaction can also update performance counters when a setting allows it and the counter
 * category is installed.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Fenvato.TravelData.Properties;

namespace Fenvato.TravelData.Helpers {
    static class Tracing {
        /// <summary>
        /// Every method shares this one source, so which events reach output depends on its
        /// configured switch and listeners.
        /// </summary>
        static TraceSource traceSource = new TraceSource("Fenvato.TravelData");

        internal static void WriteFactoryError(string method, string error, string factoryName) {
            // Warnings also use event ID 2000, so only the event type tells them apart from
            // errors.
            traceSource.TraceEvent(TraceEventType.Error, 2000, "The factory {0} generated an error in method {1}: {2}", factoryName, method, error);
            traceSource.Flush();
        }

        internal static void WriteFactoryFailedRequest(string method, string request, string error, string factoryName) {
            traceSource.TraceEvent(TraceEventType.Error, 3000, "The factory {0} generated an error in method {1}: {2} for the following request {3}", factoryName, method, error, request);
            traceSource.Flush();
        }

		internal static void WriteFactoryWarning(string method, string warningMessage, string factoryName)
		{
			traceSource.TraceEvent(TraceEventType.Warning, 2000, "The factory {0} generated a warning in method {1}: {2}", factoryName, method, warningMessage);
			traceSource.Flush();
		}

        internal static void WriteTransaction(string request, string response, TimeSpan duration, string factoryName) {
            // The "g" format with invariant info gives culture-independent text; 1.5 seconds
            // prints as "0:00:01.5".
            traceSource.TraceEvent(TraceEventType.Information, 1000, "The factory {0} successfully completed a transaction in {1}.", factoryName, duration.ToString("g", DateTimeFormatInfo.InvariantInfo));
            // The request and response are traced at Verbose, so they appear only when the switch
            // admits verbose events.
            traceSource.TraceData(TraceEventType.Verbose, 1000, request);
            traceSource.TraceData(TraceEventType.Verbose, 1000, response);
            traceSource.Flush();

            // When the setting is off or the category is missing, counters are skipped and the
            // trace output above still stands.
            if (Settings.Default.UsePerformanceCounters && PerformanceCounterCategory.Exists("Fenvato Travel Data")) {
                PerformanceCounter avgtxncounter = null;
                PerformanceCounter avgtxnbasecounter = null;
                PerformanceCounter totaltxncounter = null;

                try {
                    avgtxncounter = new PerformanceCounter("Fenvato Travel Data", "Average transaction duration", false);
                    avgtxnbasecounter = new PerformanceCounter("Fenvato Travel Data", "Average transaction duration base", false);
                    totaltxncounter = new PerformanceCounter("Fenvato Travel Data", "Total number of transactions", false);
                    // The duration is added in ticks and the base counter gains one per call; 1.5
                    // seconds adds 15,000,000 ticks.
                    avgtxncounter.IncrementBy(duration.Ticks);
                    avgtxnbasecounter.Increment();
                    totaltxncounter.Increment();
                } finally {
                    if (avgtxncounter != null) avgtxncounter.Dispose();
                    if (avgtxnbasecounter != null) avgtxnbasecounter.Dispose();
                    if (totaltxncounter != null) totaltxncounter.Dispose();
                }
            }
        }
    }
}
