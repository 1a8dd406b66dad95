using Fenvato.Tracking.Interfaces;

namespace Fenvato.Tracking.Stub
{
    /// <summary>
    /// This class provides STUB implementation of IOperationContext interface.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    class StubOperationContext<T> : IOperationContext<T> where T : IOperationTelemetryData
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="instance"></param>
        public StubOperationContext(T instance)
        {
            // Holds the stub data so callers can still reach Telemetry. Dispose does nothing, so
            // using blocks work without a real operation.
            this.Telemetry = instance;
        }

        /// <summary>
        /// Telemetry object
        /// </summary>
        public T Telemetry { get; }

        /// <summary>
        /// STUB implementation for Dispose method
        /// </summary>
        public void Dispose()
        {
            // Do nothing
        }
    }
}
