using System;
using Fenvato.Tracking.ApplicationInsights;
using Fenvato.Tracking.Classes;
using Fenvato.Tracking.Interfaces;
using Fenvato.Tracking.Stub;

namespace Fenvato.Tracking
{
    /// <summary>
    /// Holds the shared context and the tracker that wrapped calls go through. The context is
    /// replaced only inside this assembly.
    /// </summary>
    public static class Telemetry
    {
        /// <summary>
        /// Starts with the stub, so wrapped calls still run before any tracker is configured.
        /// </summary>
        static Telemetry()
        {
            Context = new TelemetryContext();
            Tracker = new StubTracker();
        }

        public static TelemetryContext Context { get; internal set; }
        public static ITracker Tracker { get; internal set; }

        /// <summary>
        /// Use Application Insights as telemetry tracker.
        /// </summary>
        /// <param name="appKey">API key of Application belonging to Application Insights.</param>
        /// <param name="enableTelemetry">Enables telemetry tracking.</param>
        /// <param name="dependencyFilter">Filter for dependency traking.</param>
        public static void UseApplicationInsights(string appKey, bool enableTelemetry, Func<Microsoft.ApplicationInsights.DataContracts.DependencyTelemetry, bool> dependencyFilter = null)
        {
            // If the constructor throws, Tracker keeps its previous value. The new tracker shares
            // Context by reference.
            Tracker = new ApplicationInsightsTracker(Context, appKey, enableTelemetry, dependencyFilter);
        }
    }
}
