/*
 * Telemetry processor that drops DependencyTelemetry items the supplied predicate accepts and
 * passes all other items to the next processor in the chain.
 */
using System;
using System.Collections.Concurrent;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.Extensibility;


namespace Fenvato.Tracking.ApplicationInsights
{
    class DependencyFilteringTelemetryProcessor : ITelemetryProcessor
    {
        private readonly ITelemetryProcessor next;
        private readonly Func<DependencyTelemetry, bool> filter; 

        public DependencyFilteringTelemetryProcessor(ITelemetryProcessor next, Func<DependencyTelemetry, bool> filter)
        {
            this.next = next;
            this.filter = filter;
        }

        public void Process(ITelemetry item)
        {
            // True from the filter means discard; returning without calling next ends processing
            // for this item.
            if (item is DependencyTelemetry telemetry && this.filter(telemetry))
            {
                return;
            }
            // Forwarding is required, otherwise the item never reaches later processors or the
            // channel.
            this.next.Process(item);
        }
    }
}
