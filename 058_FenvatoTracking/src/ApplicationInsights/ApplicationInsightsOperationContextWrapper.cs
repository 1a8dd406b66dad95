using System;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.ApplicationInsights.Extensibility.Implementation;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Tracking.ApplicationInsights
{
    /// <summary>
    /// This class provides wrapper around IOperationTelemetryData interface
    /// returned from ApplicationInsights telemetry client
    /// </summary>
    class ApplicationInsightsOperationContextWrapper<T, TI> : IOperationContext<T> where T : IOperationTelemetryData where TI : OperationTelemetry
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="operationContext"></param>
        public ApplicationInsightsOperationContextWrapper(IOperationHolder<TI> operationContext, T telemetry)
        {
            // A null holder is refused here, so Dispose always has an operation to stop.
            this.OperationContext = operationContext ?? throw new ArgumentNullException(nameof(operationContext));
            this.Telemetry = telemetry;
        }

        /// <summary>
        /// Telemetry object
        /// </summary>
        public T Telemetry { get; }

        /// <summary>
        /// ApplicationInsights telemetry
        /// </summary>
        IOperationHolder<TI> OperationContext { get; set; }

        /// <summary>
        /// Operation Dispose method implementation call through IOperationHolder Dispose implementation.
        /// </summary>
        public void Dispose()
        {
            // Disposing the holder stops the operation and sends its telemetry, with the duration
            // measured since it started.
            OperationContext?.Dispose();
        }
    }
}
