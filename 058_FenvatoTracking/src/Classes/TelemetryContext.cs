/*
 * Mutable set of string values describing the running session; the tracker copies its non-null
 * properties into the client context, and the initializer reads a subset of them for each
 * telemetry item.
 */
using System;

namespace Fenvato.Tracking.Classes
{
    /// <summary>
    /// Every property is a string that may stay null; null properties are left out of the snapshot
    /// the tracker copies.
    /// </summary>
    public class TelemetryContext
    {
        public string SignOnIdentifier { get; set; }
        public string AgentClientId { get; set; }
        public string TerminalId { get; set; }
        public string AgentName { get; set; }
        public string AgentPcc { get; set; }
        public string CurrentPcc { get; set; }
        public string AgentDutyCode { get; set; }
        public string AgentCityCode { get; set; }
        /// <summary>
        /// Also written as the "Environment" property on each item by the initializer.
        /// </summary>
        public string Environment { get; set; }
        public string GdsHost { get; set; }
        public string ReleaseType { get; set; }
        public string ReleaseVersion { get; set; }
        public string SearchId { get; set; }
        public string SessionId { get; set; }
        public string SmartpointVersion { get; set; }
        public string AgencyNumber { get; set; }
        public string AgencySize { get; set; }
        public string AgencyId { get; set; }
        public string AgencyName { get; set; }
        public string StartedFrom { get; set; }
    }

}
