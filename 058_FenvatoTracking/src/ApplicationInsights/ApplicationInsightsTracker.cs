/*
 * Sends telemetry to Application Insights through one TelemetryClient, built at construction from
 * the shared context and an optional dependency filter. Events and errors go straight to the
 * client and are skipped when tracking is disabled. The dependency wrappers run the caller's code
 * inside an operation opened through the global Telemetry.Tracker; on an exception they mark that
 * operation failed and rethrow. StartOperation pairs an SDK operation holder with a data object
 * that edits the same telemetry item, and disposing the returned context, directly or through
 * StopOperation, completes that item.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.ApplicationInsights.Extensibility.Implementation;
using Fenvato.Tracing.ApplicationInsightsListener;
using Fenvato.Tracking.Classes;
using TelemetryContext = Fenvato.Tracking.Classes.TelemetryContext;
using Fenvato.Tracking.Helper;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Tracking.ApplicationInsights
{
    /// <summary>
    /// Provides Application insights implementation for tracker interface.
    /// </summary>
    public class ApplicationInsightsTracker : ITracker
    {

        /// <summary>
        /// Either the client passed to the constructor or one created from the configuration built
        /// there; every Track call and Flush go through it.
        /// </summary>
        private readonly TelemetryClient telemetryClient;
        /// <summary>
        /// Gates only TrackEvent and TrackError; the dependency and operation methods run whether
        /// or not it is set.
        /// </summary>
        private readonly bool enableTracking;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="appKey"></param>
        /// <param name="enableTracking"></param>
        /// <param name="dependencyFilter"></param>
        /// <param name="telemetryClient"></param>
        public ApplicationInsightsTracker(TelemetryContext context, string appKey, bool enableTracking, Func<DependencyTelemetry, bool> dependencyFilter, TelemetryClient telemetryClient = null)
        {
            // The key comes from the trace listener, not from the appKey argument, so a missing
            // listener setting stops construction here.
            var instrumentationKey = ApplicationsInsightsTraceListener.GetConnectionString();

            if(string.IsNullOrEmpty(instrumentationKey))
            {
                throw new ArgumentNullException(nameof(instrumentationKey), "Please provide proper application unique instrumentation key");
            }

            // Initializers and processors are attached before the client is created, so the client
            // applies them to every item it sends.
            var configuration = TelemetryConfiguration.CreateDefault();
            configuration.InstrumentationKey = instrumentationKey;
            // The initializer keeps a reference to the context and reads it for each item, so
            // later edits to that same instance reach later telemetry.
            configuration.TelemetryInitializers.Add(new ApplicationInsightsTelemetryInitializer(context));
            if (dependencyFilter != null)
            {
                // The filter drops a dependency item when it returns true; without a filter, no
                // filtering processor is added.
                configuration.TelemetryProcessorChainBuilder.Use(next => new DependencyFilteringTelemetryProcessor(next, dependencyFilter)).Build();
            }
            // A supplied client takes precedence, and the configuration built above only reaches a
            // client created here.
            this.telemetryClient = telemetryClient ?? new TelemetryClient(configuration);
            this.enableTracking = enableTracking;

            // Copies a snapshot of the context's non-null properties into the client context; for
            // example, a context with only SessionId "abc" set adds one entry, SessionId = "abc".
            // Changes made to the context later do not update these entries.
            foreach (var item in ObjectConverter.ObjectToStringDictionary(context))
            {
                this.telemetryClient.Context.Properties[item.Key] = item.Value;
            }
        }

        /// <summary>
        /// Tracker Dispose method implementation.
        /// </summary>
        public void Dispose()
        {
            // Pushes buffered items out before shutdown; the client itself is not disposed.
            telemetryClient.Flush();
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
            // The operation is opened on the registered Telemetry.Tracker, not on this instance;
            // with the stub tracker registered, SetData calls do nothing. Disposing the context at
            // the end of the using block completes the operation, so its duration covers the call.
            using (var dependency = Telemetry.Tracker.StartOperation<IDependencyTelemetryData>(dependencyName, configuration =>
            {
                configuration.SetData(dependencyType);
            }))
            {
                try
                {
                    // The expression tree is compiled again on every call before it runs.
                    return externalCall.Compile().Invoke();
                }
                catch (Exception ex)
                {
                    // The exception message becomes the result code, and the operation is marked
                    // unsuccessful before disposal sends it; a bare throw keeps the original stack
                    // trace.
                    dependency.Telemetry.SetData(error: ex.Message, success: false);
                    throw;
                }
            }
        }

        /// <summary>
        /// Tracker TrackDependency method implementation.
        /// </summary>
        /// <param name="dependencyType"></param>
        /// <param name="dependencyName"></param>
        /// <param name="externalCall"></param>
        public void TrackDependency(string dependencyType, string dependencyName, Action externalCall)
        {
            using (var dependency = Telemetry.Tracker.StartOperation<IDependencyTelemetryData>(dependencyName, configuration =>
            {
                configuration.SetData(dependencyType);
            }))
            {
                try
                {
                    externalCall();
                }
                catch (Exception ex)
                {
                    dependency.Telemetry.SetData(error: ex.Message, success: false);
                    throw;
                }
            }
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
            using (var dependency = Telemetry.Tracker.StartOperation<IDependencyTelemetryData>(dependencyName, configuration =>
            {
                configuration.SetData(dependencyType);
            }))
            {
                try
                {
                    // Awaiting inside the using keeps the operation open until the task finishes,
                    // so the measured time covers the asynchronous work and failures thrown when
                    // the task faults are recorded.
                    return await externalCall();
                }
                catch (Exception ex)
                {
                    dependency.Telemetry.SetData(error: ex.Message, success: false);
                    throw;
                }
            }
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
            using (var dependency = Telemetry.Tracker.StartOperation<IDependencyTelemetryData>(dependencyName, configuration =>
            {
                configuration.SetData(dependencyType);
            }))
            {
                try
                {
                    await externalCall();
                }
                catch (Exception ex)
                {
                    dependency.Telemetry.SetData(error: ex.Message, success: false);
                    throw;
                }
            }
        }

        /// <summary>
        /// Tracker TrackEvent method implementation.
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="eventProperties"></param>
        /// <param name="metricObject"></param>
        public void TrackEvent(string eventName, object eventProperties = null, object metricObject = null)
        {
            // The disabled check comes first, so an empty event name is not rejected while
            // tracking is off.
            if (!enableTracking) return;

            if (string.IsNullOrEmpty(eventName))
            {
                throw new ArgumentNullException(nameof(eventName), "Please provide proper event name to proceed event tracking.");
            }

            var properties = eventProperties != null ? ObjectConverter.ObjectToStringDictionary(eventProperties) : null;
            // Every non-null public property of the metric object must convert to double: 3
            // becomes 3.0, but a string such as "abc" makes Convert.ChangeType throw.
            var metrics = metricObject != null ? ObjectConverter.ObjectToDoubleDictionary(metricObject) : null;

            telemetryClient.TrackEvent(eventName, properties, metrics);
        }

        /// <summary>
        /// Tracker TrackError method implementation.
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="module"></param>
        public void TrackError(Exception exception, string module = null)
        {
            if (!enableTracking)
            {
                return;
            }

            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception), "Please provide proper event name to proceed event tracking.");
            }

            // The property is keyed "module"; its value is null when no module is given.
            telemetryClient.TrackException(exception, new System.Collections.Generic.Dictionary<string, string> { { nameof(module), module } });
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
            // The match is on the exact interface type, so a concrete type such as
            // RequestTelemetryData as T falls through to the null return.
            if (typeof(T) == typeof(IRequestTelemetryData))
            {
                var requestTelemetryOperation = telemetryClient.StartOperation<RequestTelemetry>(operationName);

                // The cast through object is needed because the compiler cannot convert a concrete
                // class to an open type parameter directly. The data object wraps the holder's own
                // telemetry item, so SetData edits what will be sent.
                T requestTelemetry = (T)(object)new RequestTelemetryData()
                {
                    Telemetry = requestTelemetryOperation.Telemetry
                };

                // Configuration runs after the operation has started, so its time counts in the
                // operation duration.
                configuration?.Invoke(requestTelemetry);

                return new ApplicationInsightsOperationContextWrapper<T, RequestTelemetry>(requestTelemetryOperation, requestTelemetry);
            }
            else if (typeof(T) == typeof(IDependencyTelemetryData))
            {
                var dependencyTelemetryOperation = telemetryClient.StartOperation<DependencyTelemetry>(operationName);

                T dependencyTelemetry = (T)(object)new DependencyTelemetryData()
                {
                    Telemetry = dependencyTelemetryOperation.Telemetry
                };

                configuration?.Invoke(dependencyTelemetry);

                return new ApplicationInsightsOperationContextWrapper<T, DependencyTelemetry>(dependencyTelemetryOperation, dependencyTelemetry);
            }
            // Only the two supported interfaces produce a context; callers get null for any other
            // T.
            return null;
        }

        /// <summary>
        /// Tracker StopOperation method implementation.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="operation"></param>
        public void StopOperation<T>(IOperationContext<T> operation) where T : IOperationTelemetryData
        {
            if (operation != null)
            {
                // Disposing the wrapper disposes the SDK holder, which stops and sends the
                // operation; a null operation is ignored.
                operation.Dispose();
            }
        }
    }
}
