using static Fenvato.Tracking.Telemetry;

namespace Fenvato.Hads.Helpers
{
    /// <summary>
    /// Sends exchanged availability XML to the tracker.
    /// </summary>
    public static class TrackingHelper
    {
        /// <summary>
        /// Tracks the XML as an event named by the prefix and the request's correlation id, for
        /// example "Response_" followed by the id.
        /// </summary>
        public static void TrackXml(string xml, string correlationId, string eventNamePrefix)
        {
            Tracker.TrackEvent(eventNamePrefix + correlationId, new { CorrelationId = correlationId, Xml = xml });
        }
    }
}
