/*
 * Fills an SDK DependencyTelemetry item with only the values a caller supplies, so repeated
 * SetData calls on one open operation build up its data. Property and metric arguments may be
 * ready-made dictionaries or plain objects, which are read through ObjectConverter.
 */
using System.Collections.Generic;
using Microsoft.ApplicationInsights.DataContracts;
using Fenvato.Tracking.Helper;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Tracking.ApplicationInsights
{
    /// <summary>
    /// Provides implementation of IDependencyTelemetryData interface.
    /// </summary>
    class DependencyTelemetryData : IDependencyTelemetryData
    {
        /// <summary>
        /// Dependency telemetry object
        /// </summary>
        public DependencyTelemetry Telemetry { get; set; }

        /// <summary>
        /// SetData method implementation
        /// </summary>
        /// <param name="dependencyType"></param>
        /// <param name="success"></param>
        /// <param name="error"></param>
        /// <param name="data"></param>
        /// <param name="eventProperties"></param>
        /// <param name="metricObject"></param>
        public void SetData(string dependencyType = null, bool? success = null, string error = null, string data = null, object eventProperties = null, object metricObject = null)
        {
            // Telemetry must be assigned before any call. Null or empty strings are skipped, so an
            // earlier value stays in place.
            if (!string.IsNullOrEmpty(dependencyType))
            {
                Telemetry.Type = dependencyType;
            }

            if (!string.IsNullOrEmpty(data))
            {
                this.Telemetry.Data = data;
            }

            if (success.HasValue)
            {
                Telemetry.Success = success.Value;
            }

            if (!string.IsNullOrEmpty(error))
            {
                // The error text is stored as the result code; success is set separately.
                Telemetry.ResultCode = error;
            }

            // A string dictionary is used as it is; any other object has its public properties
            // read into one.
            var properties = eventProperties != null ? (eventProperties as IDictionary<string, string>) ?? ObjectConverter.ObjectToStringDictionary(eventProperties) : null;
            var metrics = metricObject != null ? (metricObject as IDictionary<string, double>) ?? ObjectConverter.ObjectToDoubleDictionary(metricObject) : null;

            if (properties != null && properties.Count > 0)
            {
                foreach (var item in properties)
                {
                    // Existing keys are kept: after SetData(eventProperties: new { A = "1" }) a
                    // later call with A = "2" leaves A as "1".
                    if (!this.Telemetry.Properties.ContainsKey(item.Key))
                    {
                        this.Telemetry.Properties.Add(item.Key, item.Value);
                    }
                }
            }

            // Metrics follow the same first-value-wins rule as properties.
            if (metrics != null && metrics.Count > 0)
            {
                foreach (var item in metrics)
                {
                    if (!this.Telemetry.Metrics.ContainsKey(item.Key))
                    {
                        this.Telemetry.Metrics.Add(item.Key, item.Value);
                    }
                }
            }
        }
    }
}
