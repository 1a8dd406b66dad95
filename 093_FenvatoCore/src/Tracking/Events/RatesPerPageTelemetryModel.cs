/*
 * Page statistics model, where TraceId stays null in the simple form built by
 * RatePerPageTelemetry.
 */
using System.Collections.Generic;

namespace Fenvato.Core.Tracking.Events
{
    public class RatesPerPageTelemetryModel
    {
        public List<long> Durations { get; set; }

        public string Codes { get; set; }

        public List<string> TraceId { get; set; }
    }
}
