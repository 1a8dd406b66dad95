using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Fenvato.Tracking.Interfaces
{
    /// <summary>
    /// StubTracker runs wrapped calls without recording anything, while ApplicationInsightsTracker
    /// times and records them. In both, an exception from a wrapped call reaches the caller
    /// unchanged. StartOperation yields null for any type argument other than IRequestTelemetryData
    /// or IDependencyTelemetryData. The operation ends when the returned context is disposed,
    /// either directly or through StopOperation. Dispose flushes pending telemetry in the
    /// Application Insights tracker and does nothing in the stub.
    /// </summary>
    public interface ITracker
    {
        /// <summary>
        /// Release tacker resources.
        /// </summary>
        void Dispose();

        /// <summary>
        /// Tracks dependency delegate.
        /// </summary>
        /// <typeparam name="T">Result type.</typeparam>
        /// <param name="dependencyType">Type name of dependency.</param>
        /// <param name="dependencyName">Name of dependency. Must be unique.</param>
        /// <param name="externalCall">Delegate to be tracked.</param>
        T TrackDependency<T>(string dependencyType, string dependencyName, Expression<Func<T>> externalCall);

        /// <summary>
        /// Tracks dependency delegate.
        /// </summary>
        /// <param name="dependencyType">Type name of dependency.</param>
        /// <param name="dependencyName">Name of dependency. Must be unique.</param>
        /// <param name="externalCall">Delegate to be tracked.</param>
        void TrackDependency(string dependencyType, string dependencyName, Action externalCall);

        /// <summary>
        /// Tracks dependency delegate.
        /// </summary>
        /// <typeparam name="T">Result type.</typeparam>
        /// <param name="dependencyType">Type name of dependency.</param>
        /// <param name="dependencyName">Name of dependency. Must be unique.</param>
        /// <param name="externalCall">Delegate to be tracked.</param>
        Task<T> TrackAsyncDependency<T>(string dependencyType, string dependencyName, Func<Task<T>> externalCall);

        /// <summary>
        /// Tracks dependency delegate.
        /// </summary>
        /// <param name="dependencyType">Type name of dependency.</param>
        /// <param name="dependencyName">Name of dependency. Must be unique.</param>
        /// <param name="externalCall">Delegate to be tracked.</param>
        Task TrackAsyncDependency(string dependencyType, string dependencyName, Func<Task> externalCall);

        /// <summary>
        /// Tracks event.
        /// </summary>
        /// <param name="eventName">Name of the event.</param>
        /// <param name="eventProperties">Properties to track.</param>
        /// <param name="metricObject">Metrics to track.</param>
        void TrackEvent(string eventName, object eventProperties = null, object metricObject = null);

        /// <summary>
        /// Tracks error.
        /// </summary>
        /// <param name="exception">Error to track.</param>
        /// <param name="module">Module name by which track is called.</param>
        void TrackError(Exception exception, string module = null);

        /// <summary>
        /// Start dependency operation with configuration.
        /// </summary>
        /// <typeparam name="T">Type of operation data to be tracked.</typeparam>
        /// <param name="operationName">Name of the operation. Must be unique.</param>
        /// <param name="configuration">Configuration of operation data.</param>
        /// <returns>Object wrapper for tracker specific dependency object and TrackingInformation</returns>
        IOperationContext<T> StartOperation<T>(string operationName, Action<T> configuration = null) where T : IOperationTelemetryData;

        /// <summary>
        /// Stops dependency operation.
        /// </summary>
        /// <param name="operation">Tracker specific dependency object and TrackingInformation</param>
        void StopOperation<T>(IOperationContext<T> operation) where T : IOperationTelemetryData;
    }
}
