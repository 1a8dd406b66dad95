/*
 * Stamps each outgoing telemetry item with values read from a shared TelemetryContext: the
 * version, session and user fields plus several named custom properties.
 */
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.Extensibility;
using Fenvato.Tracking.Classes;

namespace Fenvato.Tracking.Helper
{
    public class ApplicationInsightsTelemetryInitializer : ITelemetryInitializer
    {
        private readonly TelemetryContext telemetryContext;

        /// <summary>
        /// The context is held by reference, not copied, so each Initialize call sees its current
        /// values.
        /// </summary>
        public ApplicationInsightsTelemetryInitializer(TelemetryContext telemetryContext)
        {
            this.telemetryContext = telemetryContext;
        }

        /// <summary>
        /// Called by the SDK pipeline for every item before processors run, so each item carries
        /// these values.
        /// </summary>
        public void Initialize(ITelemetry telemetry)
        {
            telemetry.Context.Component.Version = telemetryContext.ReleaseVersion;
            telemetry.Context.Session.Id = telemetryContext.SessionId;
            // The user id is taken from AgentName, not from any id-named property.
            telemetry.Context.User.Id = telemetryContext.AgentName;
            // Fixed keys are assigned rather than added, so an existing value under the same key
            // is overwritten.
            telemetry.Context.Properties["ReleaseType"] = telemetryContext.ReleaseType;
            telemetry.Context.Properties["Environment"] = telemetryContext.Environment;
            telemetry.Context.Properties["SmartpointVersion"] = telemetryContext.SmartpointVersion;
            telemetry.Context.Properties["AgentClientId"] = telemetryContext.AgentClientId;
            telemetry.Context.Properties["GdsHost"] = telemetryContext.GdsHost;
            telemetry.Context.Properties["SearchId"] = telemetryContext.SearchId;
            telemetry.Context.Properties["StartedFrom"] = telemetryContext.StartedFrom;
            telemetry.Context.Properties["TerminalId"] = telemetryContext.TerminalId;
            telemetry.Context.Properties["CurrentPcc"] = telemetryContext.CurrentPcc;
        }
    }
}
