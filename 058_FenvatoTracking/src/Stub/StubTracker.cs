using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Tracking.Stub
{
    /// <summary>
    /// Provides method stubs for tracker. This stub is used when telemetry tracking is
    /// not configure properly.
    /// </summary>
    public class StubTracker : ITracker
    {
        /// <summary>
        /// Last reported error
        /// </summary>
        public Exception LastError { get; set; }

        /// <summary>
        /// Tracker Dispose method implementation.
        /// </summary>
        public void Dispose()
        {
            // Do nothing
        }

        /// <summary>
        /// Tracker TrackDependency method implementation.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dependencyType"></param>
        /// <param name="dependencyName"></param>
        /// <param name="externalCall"></param>
        /// <returns></returns>
        public T TrackDependency<T>(string dependencyType, string dependencyName, Expression<Func<T>> externalCall)
        {
            // Compiles the expression on every call. Exceptions from the call reach the caller
            // unchanged.
            return externalCall.Compile().Invoke();
        }

        /// <summary>
        /// Tracker TrackDependency method implementation.
        /// </summary>
        /// <param name="dependencyType"></param>
        /// <param name="dependencyName"></param>
        /// <param name="externalCall"></param>
        public void TrackDependency(string dependencyType, string dependencyName, Action externalCall)
        {
            // Runs the action directly; nothing is timed or recorded.
            externalCall();
        }

        /// <summary>
        /// Tracker TrackAsyncDependency method implementation.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dependencyType"></param>
        /// <param name="dependencyName"></param>
        /// <param name="externalCall"></param>
        /// <returns></returns>
        public async Task<T> TrackAsyncDependency<T>(string dependencyType, string dependencyName, Func<Task<T>> externalCall)
        {
            // Awaits the task so its result or exception reaches the caller as is.
            return await externalCall();
        }

        /// <summary>
        /// Tracker TrackAsyncDependency method implementation.
        /// </summary>
        /// <param name="dependencyType"></param>
        /// <param name="dependencyName"></param>
        /// <param name="externalCall"></param>
        /// <returns></returns>
        public async Task TrackAsyncDependency(string dependencyType, string dependencyName, Func<Task> externalCall)
        {
            await externalCall();
        }

        /// <summary>
        /// Tracker TrackEvent method implementation.
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="eventProperties"></param>
        /// <param name="metricObject"></param>
        public void TrackEvent(string eventName, object eventProperties = null, object metricObject = null)
        {
            // Do nothing
        }

        /// <summary>
        /// Tracker TrackError method implementation.
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="module"></param>
        public void TrackError(Exception exception, string module = null)
        {
            // Only the most recent exception is kept. Null is stored as given, and nothing is
            // sent.
            LastError = exception;
        }

        /// <summary>
        /// Tracker StartOperation method implementation.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="operationName"></param>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public IOperationContext<T> StartOperation<T>(string operationName, Action<T> configuration = null) where T : IOperationTelemetryData
        {
            // Stub has basic implementation to ensure proper stop/start schema
            if(typeof(T) == typeof(IRequestTelemetryData))
            {
                var stub = new StubRequestTelemetryData();
                // The cast goes through object because T matches the interface only at run time.
                T stubby = (T)(object) stub;
                // The configuration delegate runs against the stub, whose SetData ignores
                // everything.
                configuration?.Invoke(stubby);
                return new StubOperationContext<T>(stubby);
            }
            else if(typeof(T) == typeof(IDependencyTelemetryData))
            {
                var stub = new StubDependencyTelemetryData();
                T stubby = (T)(object)stub;
                configuration?.Invoke(stubby);
                return new StubOperationContext<T>(stubby);
            }
            // Any other T gets null, including types derived from these interfaces; reading
            // Telemetry on it throws.
            return null;
        }

        /// <summary>
        /// Tracker StopOperation method implementation.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="operation"></param>
        public void StopOperation<T>(IOperationContext<T> operation) where T : IOperationTelemetryData
        {
            // Do nothing
        }
    }
}
