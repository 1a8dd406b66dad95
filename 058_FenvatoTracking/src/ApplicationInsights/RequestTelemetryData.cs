/*
 * Adds caller-supplied properties and metrics to an SDK RequestTelemetry item while its operation
 * is open. Dictionaries are taken directly and other objects are reflected through
 * ObjectConverter, and a key already present is never overwritten.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Microsoft.ApplicationInsights.DataContracts;
using Fenvato.Tracking.Helper;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Tracking.ApplicationInsights
{
    /// <summary>
    /// This class provides wrapper around IRequestTelemetryData interface
    /// call to telemetry proxy.
    /// </summary>
    class RequestTelemetryData : IRequestTelemetryData
    {
        /// <summary>
        /// Request telemetry object shim.
        /// </summary>
        public RequestTelemetry Telemetry { get; set; }

        /// <summary>
        /// SetData method implementation.
        /// </summary>
        /// <param name="eventProperties"></param>
        /// <param name="metricObject"></param>
        public void SetData(object eventProperties = null, object metricObject = null)
        {
            // Telemetry must be assigned before this runs. A null argument yields no entries.
            var properties = eventProperties != null ? (eventProperties as IDictionary<string, string>) ?? ObjectConverter.ObjectToStringDictionary(eventProperties) : null;
            var metrics = metricObject != null ? (metricObject as IDictionary<string, double>) ?? ObjectConverter.ObjectToDoubleDictionary(metricObject) : null;

            if (properties != null && properties.Count > 0)
            {
                foreach (var item in properties)
                {
                    // The first value for a key wins, so a later call cannot replace an earlier
                    // one.
                    if (!this.Telemetry.Properties.ContainsKey(item.Key))
                    {
                        this.Telemetry.Properties.Add(item.Key, item.Value);
                    }
                }
            }

            if (metrics != null && metrics.Count > 0)
            {
                foreach (var item in metrics)
                {
                    if (!this.Telemetry.Metrics.ContainsKey(item.Key))
                    {
                        // Metric keys follow the same rule, so a repeated key such as "Count"
                        // keeps its first value.
                        this.Telemetry.Metrics.Add(item.Key, item.Value);
                    }
                }
            }
        }
    }
}
