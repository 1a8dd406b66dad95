using System;

using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;

namespace Fenvato.Tracing.ApplicationInsightsListener
{
    /// <summary>
    /// Provides a functionality for sending telemetry data to application insights
    /// </summary>
    public class ApplicationInsightsClient
    {
        #region Private fields

        private TelemetryClient telemetryClient;

        private string _sessionId;

        private string _userId;

        private string _instrumentationId;

        #endregion Private fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationInsightsClient"/> class.
        /// </summary>
        /// <param name="instrumentationId">Instrumentation Id for the Application Insights</param>
        /// <exception cref="ArgumentException">If the instrumentation id is null or empty</exception>
        public ApplicationInsightsClient(string instrumentationId)
        {
            //Verify that instrumentation key is set
            if (string.IsNullOrEmpty(instrumentationId))
            {
                throw new ArgumentException("The instrumentation Id parameter should not be null or empty");
            }

            InstrumentationKey = instrumentationId;
            // Written to the field rather than the property: the telemetry client does not exist
            // yet, so the setter could not reach its context. The context gets the same id once
            // the client is created.
            _sessionId = Guid.NewGuid().ToString();

            //Set the static instrumentation key.
            TelemetryConfiguration.Active.InstrumentationKey = InstrumentationKey;

            //Create the telemetry client.
            telemetryClient = new TelemetryClient();
            // Only the context gets the Windows user name. _userId stays null, so UserId reads
            // null until assigned, even though telemetry already carries a user.
            telemetryClient.Context.User.Id = Environment.UserName; //Default as Environment user
            telemetryClient.Context.Session.Id = SessionId; //Default session id as Environment guid
            telemetryClient.Context.Device.OperatingSystem = Environment.OSVersion.ToString();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the session id
        /// </summary>
        public string SessionId
        {
            get
            {
                return _sessionId;
            }
            set
            {
                _sessionId = value;
                // The context copy is what goes out with telemetry. Keeping it in step means every
                // item tracked after this call carries the new id, whichever caller shares this
                // client.
                if (telemetryClient != null && telemetryClient.Context != null)
                {
                    telemetryClient.Context.Session.Id = _sessionId;
                }
            }
        }

        /// <summary>
        /// Gets or sets the user id. Could be agent name if its present. If agent name is not present
        /// then will default to Environment name
        /// </summary>
        public string UserId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
                if (telemetryClient != null && telemetryClient.Context != null)
                {
                    telemetryClient.Context.User.Id = _userId;
                }
            }
        }

        /// <summary>
        /// Gets the instrumentation key for application insights
        /// </summary>
        public string InstrumentationKey
        {
            get { return _instrumentationId; }
            // Only the stored value changes; the active configuration keeps the key applied in the
            // constructor.
            set { _instrumentationId = value; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Sends the event to application insights
        /// </summary>
        /// <param name="eventData">Caller should populate telemetty data</param>
        public void SendEvent(EventTelemetry eventData)
        {
            // A failed track is reported as exception telemetry instead of being thrown, so
            // tracing code never sees the failure.
            try
            {
                telemetryClient.TrackEvent(eventData);
            }
            catch (Exception ex)
            {
                SendException(new ExceptionTelemetry(ex));
            }
        }

        /// <summary>
        /// Sends the exception to application insights
        /// </summary>
        /// <param name="exception">Caller should populate telemetty data</param>
        public void SendException(ExceptionTelemetry exception)
        {
            // Failures are swallowed with no report. This ends the chain, since the other send
            // methods route their own failures here.
            try
            {
                telemetryClient.TrackException(exception);
            }
            catch
            {
                //NOP
            }
        }

        /// <summary>
        /// Sends the metric to application insights
        /// </summary>
        /// <param name="metric">Caller should populate telemetty data</param>
        public void SendMetric(MetricTelemetry metric)
        {
            try
            {
                telemetryClient.TrackMetric(metric);
            }
            catch (Exception ex)
            {
                SendException(new ExceptionTelemetry(ex));
            }
        }

        /// <summary>
        /// Sends the trace to application insights
        /// </summary>
        /// <param name="trace">Caller should populate telemetty data</param>
        public void SendTrace(TraceTelemetry trace)
        {
            try
            {
                telemetryClient.TrackTrace(trace);
            }
            catch (Exception ex)
            {
                SendException(new ExceptionTelemetry(ex));
            }
        }

        /// <summary>
        /// Sends the page view to application insights
        /// </summary>
        /// <param name="pageView">Caller should populate telemetty data</param>
        public void SendPageView(PageViewTelemetry pageView)
        {
            try
            {
                telemetryClient.TrackPageView(pageView);
            }
            catch (Exception ex)
            {
                SendException(new ExceptionTelemetry(ex));
            }
        }

        /// <summary>
        /// Sends the dependency (downstream or from to end point) to application insights
        /// </summary>
        /// <param name="dependency">Caller should populate telemetty data</param>
        public void SendDependency(DependencyTelemetry dependency)
        {
            try
            {
                telemetryClient.TrackDependency(dependency);
            }
            catch (Exception ex)
            {
                SendException(new ExceptionTelemetry(ex));
            }
        }

        /// <summary>
        /// Flushes the data. Data loss may be occurred if the data is not flushed when the applien is
        /// in unstable state. More over close method also need to be called after the caller invokes 
        /// flush method
        /// </summary>
        /// <remarks>
        /// Caller is expected to call flush only when the application is being closed.
        /// </remarks>
        public void Flush()
        {
            // Unlike the send methods, failures here are not caught and reach the caller.
            telemetryClient.Flush();
        }

        /// <summary>
        /// Closes the client
        /// After flush is being invoked close method should also be called
        /// </summary>
        /// <remarks>
        /// Caller is expected to call close only when the application is being closed
        /// and after the flush method is being invoked.
        /// </remarks>
        public void Close()
        {
            //Invoke close only when the application is being closed and we donot want to receive any more data
            telemetryClient.Flush();
        }

        #endregion Methods
    }
}
