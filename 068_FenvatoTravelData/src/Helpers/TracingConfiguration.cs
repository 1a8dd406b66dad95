/*
 * Lets callers attach extra trace listeners to the shared TraveldataTracing source, so its output
 * also reaches them.
 */
using System.Diagnostics;

namespace Fenvato.TravelData.Helpers
{

    /// <summary>
    /// Handles all tracing configuration required by TraveldataService
    /// </summary>
    public class TracingConfiguration
    {
        public static void AddListener(TraceListener listener)
        {
            TraveldataTracing.traceSource.Listeners.Add(listener);
        }
    }
}
