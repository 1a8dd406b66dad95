/*
 * Holds the durations and trace ids of one rates page, which RatesTelemetry fills as parallel
 * lists so index i of TraceId matches index i of Durations. ToTelemetryObject puts them into a
 * model and leaves out trace ids in the simple form.
 */
using System.Collections.Generic;

namespace Fenvato.Core.Tracking.Events
{
    public class RatePerPageTelemetry
    {
        public RatePerPageTelemetry(string codes)
        {
            Codes = codes;
        }

        public List<long> Durations { get; set; } = new List<long>();

        public List<string> TraceId { get; set; } = new List<string>();

        public string Codes { get; }

        public RatesPerPageTelemetryModel ToTelemetryObject(bool simple)
        {
            // The model receives the same list instances, not copies.
            var telemetryObject = new RatesPerPageTelemetryModel { Codes = Codes, Durations = Durations };
            if (simple)
            {
                return telemetryObject;
            }

            telemetryObject.TraceId = TraceId;

            return telemetryObject;
        }
    }
}
