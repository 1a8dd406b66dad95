/*
 * Operation data for a dependency call, whose every argument is optional so one method can update
 * any subset of fields.
 */
using Microsoft.ApplicationInsights.DataContracts;

namespace Fenvato.Tracking.Interfaces
{
    public interface IDependencyTelemetryData : IOperationTelemetryData
    {
        /// <summary>
        /// The Application Insights implementation applies only non-null, non-empty values.
        /// </summary>
        void SetData(string dependencyType = null, bool? success = null, string error = null, string data = null, object eventProperties = null, object metricObject = null);
    }
}
