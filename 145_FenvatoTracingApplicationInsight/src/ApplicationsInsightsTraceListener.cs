using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.InstallationData.Helpers;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.SharedServices;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;

namespace Fenvato.Tracing.ApplicationInsightsListener
{
    /// <summary>
    /// Provides functionalities for listsening to debug messages and sending data to application insights.
    /// Routes all the traces to application insights
    /// </summary>
    public class ApplicationsInsightsTraceListener : TraceListener
    {
        #region Private

        #region Constants

        /// <summary>
        /// Constant string that corresponds to category. This is also the key to the
        /// parameters dictionary indicating the category of the message.
        /// </summary>
        private const string Category = "Category";

        /// <summary>
        /// Constant string that corresponds to message type. This is also the key to the
        /// parameters dictionary indicating the message type.
        /// </summary>
        private const string MessageType = "Message Type";

        /// <summary>
        /// App setting key for application inights for non production
        /// </summary>
        private const string ApplicationInsightInstrumentationKeyNonProd = "ApplicationInsightInstrumentationKeyNonProd";

        /// <summary>
        /// App setting key for application inights for production
        /// </summary>
        private const string ApplicationInsightInstrumentationKeyProd = "ApplicationInsightInstrumentationKeyProd";

        /// <summary>
        /// Default trace name
        /// </summary>
        private const string DefaultTraceName = "Trace";

        /// <summary>
        /// Default metric name
        /// </summary>
        private const string DefaultMetricName = "Metric";

        /// <summary>
        /// Default dependency name
        /// </summary>
        private const string DefaultDependencyName = "Dependency";

        /// <summary>
        /// Default command name
        /// </summary>
        private const string DefaultCommandName = "Command";


        #region Generic properties

        /// <summary>
        /// Constant string for message
        /// </summary>
        private const string Message = "Message";

        /// <summary>
        /// Constant string for message details
        /// </summary>
        private const string MessageDetails = "Message Details";

        /// <summary>
        /// Constant string for session id
        /// </summary>
        private const string SessionId = "Session Id";

        /// <summary>
        /// Constant string for login id
        /// </summary>
        private const string LoginId = "Login Id";

        /// <summary>
        /// Constant string for analytics enabled
        /// </summary>
        private const string AnalyticsEnabled = "Analytics Enabled";

        /// <summary>
        /// Constant string for hide elsavan desktop
        /// </summary>
        private const string HideElsavanDesktop = "Hide Elsavan Desktop";

        /// <summary>
        /// Constant string for marketplace enabled
        /// </summary>
        private const string MarketplaceEnabled = "Marketplace Enabled";

        /// <summary>
        /// Constant string for in grid view
        /// </summary>
        private const string InGridView = "In Grid View";

        #endregion Generic properties

        #region Message types

        /// <summary>
        /// Constant string that corresponds to an error message type.
        /// </summary>
        private const string MessageTypeError = "ERROR";

        /// <summary>
        /// Constant string that corresponds to a screen view message type.
        /// </summary>
        private const string MessageTypeScreenView = "SCREENVIEW";

        /// <summary>
        /// Constant string that corresponds to a metric message type.
        /// </summary>
        private const string MessageTypeMetric = "METRIC";

        /// <summary>
        /// Constant string that corresponds to a dependency message type.
        /// </summary>
        private const string MessageTypeDependency = "DEPENDENCY";

        /// <summary>
        /// Constant string that corresponds to an application close message type.
        /// </summary>
        private const string MessageTypeApplicationClose = "APPLICATIONCLOSE";

        #endregion Message types

        #region Application Insights

        /// <summary>
        /// All the Data objects (EventData, MetricData, ScreenName, ScreenDetails) should be included as property key name in the dictionary
        /// Constant string to define the attribute of the event data (Event related data).
        /// </summary>
        private const string EventData = "Event Data";

        /// <summary>
        /// Constant string to define the attribute of the metric data (Metric related data).
        /// </summary>
        private const string MetricData = "Metric Data";

        /// <summary>
        /// Constant string to define the attribute of the screen name (Name of the screen or page or view or window).
        /// </summary>
        private const string ScreenName = "Screen Name";

        /// <summary>
        /// Constant string to define Screen Render Time
        /// </summary>
        private const string ScreenRenderTime = "Screen Render Time";

        /// <summary>
        /// Constant string to define Pseudo city code
        /// </summary>
        private const string PseudoCityCode = "Pseudo City Code";

        /// <summary>
        /// Constant string to define signon city
        /// </summary>
        private const string SignOnCity = "SignOn City";

        /// <summary>
        /// Constant string to define agency name
        /// </summary>
        private const string AgencyName = "Agency Name";

        /// <summary>
        /// Constant string to define GDS
        /// </summary>
        private const string GDS = "GDS";

        /// <summary>
        /// Constant string to define Workflow Id
        /// </summary>
        private const string WorkflowId = "Workflow Id";

        /// <summary>
        /// Constant string to define Product Version
        /// </summary>
        private const string ProductVersion = "Product Version";

        /// <summary>
        /// Constant string to define Record Locator
        /// </summary>
        private const string RecordLocator = "Record Locator";

        /// <summary>
        /// Constant string to define Passenger Count
        /// </summary>
        private const string PassengerCount = "Passenger Count";

        /// <summary>
        /// Constant string to define Segment Count
        /// </summary>
        private const string SegmentCount = "Segment Count";


        /// <summary>
        /// Constant string to define the attribute of the dependency (external resources) name (Name of the external component that is used)
        /// </summary>
        private const string DependencyName = "Dependency Name";

        /// <summary>
        /// Constant string to define the attribute of the dependency (Type of the dependency ex: Azure Service bus)
        /// </summary>
        private const string DependencyType = "Dependency Type";

        /// <summary>
        /// Constant string to define the attribute of the dependency (Type of the dependency ex: HTTP etc;)
        /// </summary>
        private const string DependencyKind = "Dependency Kind";

        /// <summary>
        /// Constant string to define the attribute of the dependency (Command name to invoke emulator hatch, ex: 0HP, 0E*, 0SA)
        /// </summary>
        private const string CommandName = "Command Name";

        /// <summary>
        /// Constant string to define the attribute of the dependency (Result of the dependency ex: True or false)
        /// </summary>
        private const string Success = "Success";

        /// <summary>
        /// Constant string to define the attribute of the dependency (Status of the service - Open or Close)
        /// </summary>
        private const string ServiceStatus = "Service Status";

        /// <summary>
        /// Constant string to define the attribute of the dependency (Total time to complete a particular command in a service)
        /// </summary>
        private const string UpstreamTime = "Upstream Time";

        #endregion Application Insights

        // Configuration source file for pd client
        private const string WcfConfigPdClientConfig = "WCFCONFIG\\PD.CLIENT.CONFIG";

        /// <summary>
        /// Attribute read from the client element by IsProduction; its value alone decides which
        /// instrumentation key setting is used.
        /// </summary>
        private const string ConfigSourceAttribute = "configSource";

        private const string ClientConfig = "client";

        /// <summary>
        /// Category name for tracking a session start workflow
        /// </summary>
        private const string SessionStart = "Session Start";

        /// <summary>
        /// Category name for tracking a user login event
        /// </summary>
        private const string UserLogin = "Login";

        #endregion Constants

        /// <summary>
        /// Properties to skip. Skipping the properties those are already being used in application insights data model
        /// </summary>
        private static readonly string[] PropertiesToSkip = new[]
        {
            ScreenName
        };

        /// <summary>
        /// Categories of tracing messages that are desired for minimal analytics
        /// </summary>
        private static readonly string[] MinimalAnalyticsCategories = new[]
        {
            SessionStart,
            UserLogin
        };

        /// <summary>
        /// Client to application insights
        /// </summary>
        private static readonly ApplicationInsightsClient Client;

        #endregion Private

        #region Constructor

        /// <summary>
        /// Static constructor does task to initialize Application insights client with instrumentation key
        /// </summary>
        static ApplicationsInsightsTraceListener()
        {
            // Get instrumentation key from config file
            string applicationInsightskey = IsProduction() ? ApplicationInsightInstrumentationKeyProd : ApplicationInsightInstrumentationKeyNonProd;

            // The app setting holds the key in encrypted form. While it holds none, the listener
            // stays off: no client, so nothing is sent and the desktop session id is empty.
            string interanmentationKey = ConfigurationManager.AppSettings[applicationInsightskey];
            if (string.IsNullOrEmpty(interanmentationKey))
            {
                return;
            }

            // Only the decrypted value reaches the client, so its empty check applies to the
            // decrypted text. A key that cannot be opened throws here, and the type then fails to
            // initialize for the life of the process.
            interanmentationKey = EncryptionHelper.DecryptStringAES(interanmentationKey, EncryptionHelper.Key);
            //Initialize client with instrumentation key
            Client = new ApplicationInsightsClient(interanmentationKey);
        }

        #endregion Constructor

        /// <summary>
        /// The instrumentation key this listener sends with (the environment's decrypted app setting),
        /// for other telemetry clients of the program (Fenvato.Tracking) to send to the same resource.
        /// </summary>
        /// <returns>The instrumentation key; null while the listener is off</returns>
        public static string GetConnectionString()
        {
            return Client == null ? null : Client.InstrumentationKey;
        }

        #region Methods

        #region Overridden methods

        /// <summary>
        /// When overridden in a derived class, the Trace listener consumes message
        /// and writes the message to the Application Insights data store but does not add a new line terminator.
        /// </summary>
        /// <param name="message">Message to be traced</param>
        public override void Write(string message)
        {
            if (!CanSendData()) return;
        }

        /// <summary>
        /// When overridden in a derived class, writes the message and category name minimal for tracing without
        /// specifying a message category.
        /// </summary>
        /// <param name="message">Message to be traced</param>
        /// <param name="category">Category Name</param>
        public override void Write(string message, string category)
        {
            // The category is passed so users on minimal analytics still send Session Start and
            // Login messages.
            if (!CanSendData(category)) return;

            // A message without a category is dropped even when sending is allowed.
            if (!string.IsNullOrEmpty(category))
            {
                EventTelemetry data = new EventTelemetry();
                data.Name = category;
                data.Properties[Message] = message;
                data.Properties[Category] = category;
                Client.SendEvent(data);
            }
        }

        /// <summary>
        /// When overridden in a derived class, tracing dictionary, trace the information based on the values provided in the dictionary.
        /// Create proper telemetryType supported by application insights and sends to application insights data store.
        /// </summary>
        /// <param name="obj">Dictionary can contain the properties such as Message Category , Message Type, My Property Key, My Value.</param>
        /// <param name="category">Category Name. Do not use this parameter. This already exists in parameters dictionary</param>
        public override void Write(object obj, string category)
        {
            // The gate uses the category argument, not the Category entry of the dictionary. A
            // dictionary message therefore needs a matching argument to pass under minimal
            // analytics.
            if (!CanSendData(category)) return;

            // Every failure while building or sending is swallowed, so a trace call never throws
            // into the application.
            try
            {
                if (!string.IsNullOrEmpty(category))
                {
                    // Only IDictionary<string, object> gets typed routing. A Dictionary<string,
                    // string> or a Hashtable does not match and is sent as an event holding its
                    // ToString text.
                    IDictionary<string, object> properties = obj as IDictionary<string, object>;
                    // Branches are tried in order and the first match wins. ERROR without an
                    // Exception under Event Data, SCREENVIEW without a Screen Name, or METRIC
                    // without a double Metric Data all fall through to the generic event.
                    // DEPENDENCY needs no extra key.
                    if (properties != null)
                    {
                        //Send exception telemetry for error message
                        if (IsErrorMessage(properties) && HasExceptionObject(properties))
                        {
                            ExceptionTelemetry exception = CreateExceptionTelemetry(properties);
                            if (exception != null)
                            {
                                Client.SendException(exception);
                            }
                        }
                        else if (IsScreenView(properties) && HasScreenName(properties))
                        {
                            //Send screen views to application insights in the form of page view
                            PageViewTelemetry pageView = CreateScreenViewTelemetry(properties);
                            if (pageView != null)
                            {
                                Client.SendPageView(pageView);
                            }
                        }
                        //Send metric to application insights
                        else if (IsMetric(properties) && HasMetric(properties))
                        {
                            MetricTelemetry metric = CreateMetricTelemetry(properties);
                            if (metric != null)
                            {
                                Client.SendMetric(metric);
                            }
                        }
                        //Send depdendency to application insights
                        else if (IsDependency(properties))
                        {
                            DependencyTelemetry dependency = CreateDependencyTelemetry(properties);
                            if (dependency != null)
                            {
                                Client.SendDependency(dependency);
                            }
                        }
                        else
                        {
                            CreateAndSendEventTelementry(properties, category);
                        }

                        // Flush, purge, the buffered data, only of the application is being closed
                        if (IsApplicationCloseMessage(properties))
                        {
                            // This is checked after routing, so the close message itself is sent
                            // first and is included in the flush. The client stays usable
                            // afterwards, since its Close only flushes.
                            Client.Flush();
                            Client.Close();
                        }
                    }
                    else
                    {
                        // A null obj throws here and is swallowed by the catch below, so nothing
                        // is sent.
                        EventTelemetry data = new EventTelemetry();
                        data.Name = category;
                        data.Properties[Message] = obj.ToString();
                        data.Properties[Category] = category;
                        Client.SendEvent(data);
                    }
                }
            }
            catch
            {
                //NOP
            }
        }

        /// <summary>
        /// When overridden in a derived class, sends the message and a category name followed
        /// by a line terminator to the listener.
        /// </summary>
        /// <param name="message">Message to be traced</param>
        public override void WriteLine(string message)
        {
            if (!CanSendData()) return;

            Write(message);
        }

        /// <summary>
        /// When overridden in a derived class, writes the category name and message
        /// to the trace listener, followed by a line terminator.
        /// </summary>
        /// <param name="message">Message to be traced</param>
        /// <param name="category">Category Name</param>
        public override void WriteLine(string message, string category)
        {
            if (!CanSendData(category)) return;

            // Write and WriteLine send the same record; no line terminator is added.
            Write(message, category);
        }

        /// <summary>
        /// When overridden in a derived class, trace dictionary, writes the value of
        /// the parameters dictionary to the listener you create when you implement the
        /// System.Diagnostics.TraceListener class, followed by a line terminator.
        /// </summary>
        /// <param name="obj"> Dictionary can contain the properties such as Message Category , Message Type, My Property Key, My Value.</param>
        /// <param name="category">Category Name. Do not use this parameter. This already exists in parameters dictionary</param>
        public override void WriteLine(object obj, string category)
        {
            if (!CanSendData(category)) return;

            Write(obj, category);
        }

        /// <summary>
        /// When overridden in a derived class, emits or displays error message
        /// and a detailed error message in the debugger
        /// and sends telemetry data to application insights data feed
        /// </summary>
        public override void Fail(string message, string detailMessage)
        {
            // Unlike the Write methods, no opt-in setting is checked and no common data is added.
            // Only the two messages are attached.
            ExceptionTelemetry exception = new ExceptionTelemetry();
            exception.Properties[Message] = message;
            exception.Properties[MessageDetails] = detailMessage;
            Client.SendException(exception);
        }

        /// <summary>
        /// When overridden in a derived class, flushes the output buffer to the trace listener
        /// and then closes the current trace listener
        /// </summary>
        public override void Close()
        {
            // The client is static and shared by every listener instance, so closing one listener
            // flushes telemetry queued by all of them.
            Client.Close();
            base.Close();
        }

        /// <summary>
        /// Indicated whether or not the caller can send the data to application insights
        /// </summary>
        /// <param name="category">Category of the trace / event</param>
        /// <returns></returns>
        private bool CanSendData(string category = null)
        {
            //Send data only if the user is opted in
            if ((Settings.Default.EnableAnalytics == true)
                || (category != null &&
                    Settings.Default.EnableMinimalAnalytics == true &&
                    MinimalAnalyticsCategories.Contains(category, StringComparer.InvariantCulture)))
            {
                // Full analytics allows every call, even one without a category. Minimal analytics
                // allows only categories equal to Session Start or Login, compared
                // case-sensitively, so login is rejected.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates event telemetry with the parameters provided and sends it to application insights
        /// </summary>
        /// <param name="parameters">Parameters being passed in modifieded trace</param>
        /// <param name="category">Category being passed in trace</param>
        private void CreateAndSendEventTelementry(IDictionary<string, object> parameters,
            string category)
        {
            if (parameters != null
                && !string.IsNullOrEmpty(category))
            {
                EventTelemetry eventData = CreateEventTelemetry(parameters);
                if (eventData != null)
                {
                    // The category argument overrides the name and the Category property taken
                    // from the dictionary. A dictionary with Category A written with argument B is
                    // sent as event B.
                    eventData.Name = category;
                    eventData.Properties[Category] = category;
                    Client.SendEvent(eventData);
                }
            }
        }

        #region Helper methods

        #region Identify message types

        /// <summary>
        /// Indicates if its error message or not
        /// </summary>
        /// <param name="parameters">Dictionary object</param>
        /// <returns>True if its error message else false</returns>
        private bool IsErrorMessage(IDictionary<string, object> parameters)
        {
            // Message-type checks compare the value's ToString case-insensitively, so "error",
            // "Error" or an enum member named Error all match.
            if ((parameters != null
                 && parameters.ContainsKey(MessageType) && parameters[MessageType] != null
                 && string.Compare(MessageTypeError, parameters[MessageType].ToString(), StringComparison.InvariantCultureIgnoreCase) == 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Indicates if its application close message or not
        /// </summary>
        /// <param name="parameters">Dictionary object</param>
        /// <returns>True if its application close message else false</returns>
        private bool IsApplicationCloseMessage(IDictionary<string, object> parameters)
        {
            if ((parameters != null
                 && parameters.ContainsKey(MessageType) && parameters[MessageType] != null
                 && string.Compare(MessageTypeApplicationClose, parameters[MessageType].ToString(), StringComparison.InvariantCultureIgnoreCase) == 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Indicates if the message contains the exception object
        /// </summary>
        /// <param name="parameters">Dictionary object</param>
        /// <returns>True if it contains an exception object else false</returns>
        private bool HasExceptionObject(IDictionary<string, object> parameters)
        {
            if ((parameters != null
                 && parameters.ContainsKey(EventData) && parameters[EventData] != null
                 && parameters[EventData] is Exception))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Indicates if its screen view message or not
        /// </summary>
        /// <param name="parameters">Dictionary object</param>
        /// <returns>True if its screen view message else false</returns>
        private bool IsScreenView(IDictionary<string, object> parameters)
        {
            if ((parameters != null
                 && parameters.ContainsKey(MessageType) && parameters[MessageType] != null
                 && string.Compare(MessageTypeScreenView, parameters[MessageType].ToString(), StringComparison.InvariantCultureIgnoreCase) == 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Indicates if the message contains screen name key and value
        /// </summary>
        /// <param name="parameters">Dictionary object</param>
        /// <returns>True if it contains a screen name else false</returns>
        private bool HasScreenName(IDictionary<string, object> parameters)
        {
            if ((parameters != null && parameters.ContainsKey(ScreenName) && parameters[ScreenName] != null))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Indicates if its metric message or not
        /// </summary>
        /// <param name="parameters">Dictionary object</param>
        /// <returns>True if its metric message else false</returns>
        private bool IsMetric(IDictionary<string, object> parameters)
        {
            if ((parameters != null
                 && parameters.ContainsKey(MessageType) && parameters[MessageType] != null
                 && string.Compare(MessageTypeMetric, parameters[MessageType].ToString(), StringComparison.InvariantCultureIgnoreCase) == 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Indicates if the message contains metric data double value and key
        /// </summary>
        /// <param name="parameters">Dictionary object</param>
        /// <returns>True if it contains metric data else false</returns>
        private bool HasMetric(IDictionary<string, object> parameters)
        {
            // Only a boxed double passes. An int 5 or a float fails, and the message is sent as a
            // generic event instead.
            if ((parameters != null && parameters.ContainsKey(MetricData) && parameters[MetricData] != null && parameters[MetricData] is double))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Indicates if its dependency message or not
        /// </summary>
        /// <param name="parameters">Dictionary object</param>
        /// <returns>True if its dependency message else false</returns>
        private bool IsDependency(IDictionary<string, object> parameters)
        {
            if ((parameters != null
                 && parameters.ContainsKey(MessageType) && parameters[MessageType] != null
                 && string.Compare(MessageTypeDependency, parameters[MessageType].ToString(), StringComparison.InvariantCultureIgnoreCase) == 0))
            {
                return true;
            }

            return false;
        }
        #endregion Identify message types

        // Methods that deals with telemetry data, parameters and properties
        #region Telemetry data

        /// <summary>
        /// Sets user and session information in the telemetry data for application insights.
        /// The user and session info in the telemetry data helps identify the logs of the users and sessions seperately.
        /// </summary>
        /// <param name="properties">Dictionary object</param>
        private static void SetUserSession(IDictionary<string, object> properties)
        {
            if (properties != null
                && Client != null)
            {
                if (properties.ContainsKey(SessionId) && properties[SessionId] != null)
                {
                    // This changes the shared client, not just this item. Every later telemetry
                    // item from any caller carries this session id, replacing the generated one.
                    Client.SessionId = properties[SessionId].ToString();
                }
                if (properties.ContainsKey(LoginId) && properties[LoginId] != null)
                {
                    // The same applies to the user id, which stays until another message supplies
                    // a Login Id.
                    Client.UserId = properties[LoginId].ToString();
                }
            }
        }

        /// <summary>
        /// Copies properties in the dictioanry to the telemetty data
        /// </summary>
        /// <param name="properties">Dictionary object</param>
        /// <param name="telemetry">Telemetry data that supports custom properties with local business logic</param>
        private static void SetProperties(IDictionary<string, object> properties,
            ISupportProperties telemetry)
        {
            if (properties != null && telemetry != null)
            {
                foreach (var keyValuePair in properties)
                {
                    //Skipping already consumed properties
                    if (PropertiesToSkip.Contains(keyValuePair.Key) || keyValuePair.Value == null)
                    {
                        continue;
                    }
                    // Every other entry, including Message Type and the exception under Event
                    // Data, is copied as text. AddCommonData runs after this, so its keys, such as
                    // Login Id and Session Id, overwrite the values copied here.
                    telemetry.Properties[keyValuePair.Key] = keyValuePair.Value.ToString();
                }
            }
        }

        /// <summary>
        /// Creates EventTelemetry(telemetry data that carries custom event data) with parameters data
        /// </summary>
        /// <param name="properties">Dictionary object</param>
        /// <returns>EventTelemetry</returns>
        private EventTelemetry CreateEventTelemetry(IDictionary<string, object> properties)
        {
            EventTelemetry eventData = new EventTelemetry();
            // An empty dictionary leaves the name unset; the only caller sets the name afterwards.
            if (properties != null && properties.Count > 0)
            {
                if (properties.ContainsKey(Category) && properties[Category] != null)
                {
                    eventData.Name = properties[Category].ToString();
                }
                else
                {
                    eventData.Name = DefaultTraceName;
                }

                SetUserSession(properties);
                SetProperties(properties, eventData);
            }

            AddCommonData(eventData);
            return eventData;
        }

        /// <summary>
        /// Creates ExceptionTelemetry(telemetry data that carries custom exception data) with parameters data
        /// </summary>
        /// <param name="properties">Dictionary object</param>
        /// <returns>ExceptionTelemetry</returns>
        private ExceptionTelemetry CreateExceptionTelemetry(IDictionary<string, object> properties)
        {
            ExceptionTelemetry exception = new ExceptionTelemetry();
            if (properties != null && properties.Count > 0)
            {
                if (properties.ContainsKey(EventData))
                {
                    Exception ex = properties[EventData] as Exception;
                    exception.Exception = ex;
                }

                SetUserSession(properties);
                SetProperties(properties, exception);
            }

            AddCommonData(exception);
            return exception;
        }

        /// <summary>
        /// Creates PageViewTelemetry(telemetry data that carries custom screen view data) with parameters data
        /// </summary>
        /// <param name="properties">Dictionary object</param>
        /// <returns>PageViewTelemetry</returns>
        private PageViewTelemetry CreateScreenViewTelemetry(IDictionary<string, object> properties)
        {
            PageViewTelemetry pageView = null;
            if ((properties != null && properties.Count > 0 && properties.ContainsKey(ScreenName))
                && properties[ScreenName] != null)
            {
                pageView = new PageViewTelemetry();
                pageView.Name = properties[ScreenName].ToString();
                //Read screen render time and assign it to duration
                if (properties.ContainsKey(ScreenRenderTime)
                    && properties[ScreenRenderTime] != null
                    && properties[ScreenRenderTime] is TimeSpan)
                {
                    // Only a TimeSpan is taken. A number of milliseconds is ignored and the
                    // duration is left unset.
                    pageView.Duration = (TimeSpan)properties[ScreenRenderTime];
                }

                SetUserSession(properties);
                SetProperties(properties, pageView);
            }

            // pageView may be null here. AddCommonData tolerates that because each helper returns
            // on null. The same holds for metric and dependency.
            AddCommonData(pageView);
            return pageView;
        }

        /// <summary>
        /// Creates MetricTelemetry(telemetry data that carries custom metric data) with parameters data
        /// </summary>
        /// <param name="properties">Dictionary object</param>
        /// <returns>MetricTelemetry</returns>
        private MetricTelemetry CreateMetricTelemetry(IDictionary<string, object> properties)
        {
            MetricTelemetry metric = null;
            if ((properties != null && properties.Count > 0 && properties.ContainsKey(MetricData))
                && properties[MetricData] is double)
            {
                metric = new MetricTelemetry();
                if (properties.ContainsKey(Category) && properties[Category] != null)
                {
                    metric.Name = properties[Category].ToString();
                }
                else
                {
                    metric.Name = DefaultMetricName;
                }
                metric.Value = (double)properties[MetricData];
                SetUserSession(properties);
                SetProperties(properties, metric);
            }

            AddCommonData(metric);
            return metric;
        }

        /// <summary>
        /// Creates DependencyTelemetry(telemetry data that carries custom dependency data) with parameters data
        /// </summary>
        /// <param name="properties">Dictionary object</param>
        /// <returns>DependencyTelemetry</returns>
        private DependencyTelemetry CreateDependencyTelemetry(IDictionary<string, object> properties)
        {
            DependencyTelemetry dependency = null;
            if (properties != null && properties.Count > 0)
            {
                dependency = new DependencyTelemetry();

                //Set Dependency type name for kql, aggregation purpose.
                if (properties.ContainsKey(Category) && properties[Category] != null)
                {
                    // A Dependency Type entry, read below, overwrites this. Category X with
                    // Dependency Type HTTP gives type name HTTP.
                    dependency.DependencyTypeName =  properties[Category].ToString();
                }

                if (properties.ContainsKey(DependencyName) && properties[DependencyName] != null)
                {
                    dependency.Name = properties[DependencyName].ToString();
                }
                else
                {
                    dependency.Name = DefaultDependencyName;
                }
                if (properties.ContainsKey(CommandName) && properties[CommandName] != null)
                {
                    dependency.CommandName = properties[CommandName].ToString();
                }
                else
                {
                    dependency.CommandName = DefaultCommandName;
                }
                if (properties.ContainsKey(DependencyType) && properties[DependencyType] != null)
                {
                    dependency.DependencyTypeName = properties[DependencyType].ToString();
                }
                if (properties.ContainsKey(DependencyKind) && properties[DependencyKind] != null)
                {
                    dependency.DependencyKind = properties[DependencyKind].ToString();
                }
                if (properties.ContainsKey(UpstreamTime)
                    && properties[UpstreamTime] != null
                    && properties[UpstreamTime] is TimeSpan)
                {
                    dependency.Duration = (TimeSpan)properties[UpstreamTime];
                }
                if (properties.ContainsKey(Success)
                    && properties[Success] != null
                    && properties[Success] is bool)
                {
                    // Only a boxed bool is used. The string "True" is ignored and Success keeps
                    // its default.
                    dependency.Success = (bool)properties[Success];
                }
                if (properties.ContainsKey(ServiceStatus) && properties[ServiceStatus] != null)
                {
                    dependency.ResultCode = properties[ServiceStatus].ToString();
                }
                SetUserSession(properties);
                SetProperties(properties, dependency);
            }

            AddCommonData(dependency);
            return dependency;
        }

        /// <summary>
        /// Adds common data to the telemetry for the sake of re-usability
        /// </summary>
        /// <param name="telemetry">Telemetry data</param>
        private void AddCommonData(ISupportProperties telemetry)
        {
            // Each helper swallows its own failures, so a missing UI or booking source drops only
            // its own keys. Order matters where keys overlap: session data writes Login Id and
            // Session Id last among these.
            AddApplicationData(telemetry);
            AddUserSettings(telemetry);
            AddSessionData(telemetry);
            AddBookingData(telemetry);
        }

        /// <summary>
        /// Adds booking data to the telemetry. PNR data, session info data etc
        /// </summary>
        /// <param name="telemetry">Telemetry data</param>
        private void AddBookingData(ISupportProperties telemetry)
        {
            if (telemetry == null)
            {
                return;
            }

            try
            {
                // Add booking info paramter
                var bookingFileInfo = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
                // Nothing is added when no booking is open. A zero passenger or segment count is
                // left out rather than sent as 0.
                if (bookingFileInfo != null)
                {
                    // Adding records locator 
                    if (!string.IsNullOrEmpty(bookingFileInfo.RecordLocator))
                    {
                        AddProperty(telemetry, RecordLocator, bookingFileInfo.RecordLocator);
                    }

                    // Adding passanger count 
                    if (bookingFileInfo.Passengers != null && bookingFileInfo.Passengers.Count > 0)
                    {
                        AddProperty(telemetry, PassengerCount, bookingFileInfo.Passengers.Count);
                    }

                    // Adding segment count 
                    if (bookingFileInfo.Segments.Count > 0)
                    {
                        AddProperty(telemetry, SegmentCount, bookingFileInfo.Segments.Count);
                    }
                }
            }
            catch
            {
                //NOP
            }
        }

        /// <summary>
        /// Adds session data to the telemetry. Pcc, ss city etc
        /// </summary>
        /// <param name="telemetry">Telemetry data</param>
        private void AddSessionData(ISupportProperties telemetry)
        {
            if (telemetry == null)
            {
                return;
            }

            try
            {
                if (UIHelper.Instance != null
                    && UIHelper.Instance.CurrentTEControl != null)
                {
                    TEControl teControl = UIHelper.Instance.CurrentTEControl;
                    HostUserSettings hostUserSettings = teControl.Connection != null ? teControl.Connection.HostUserSettings : null;
                    if (hostUserSettings != null
                        && !hostUserSettings.IsCurrentSessionNull)
                    {
                        // Null values are sent as empty strings by AddProperty.
                        AddProperty(telemetry, PseudoCityCode, hostUserSettings.CurrentPcc);
                        AddProperty(telemetry, SignOnCity, hostUserSettings.SignOnCity);
                        if (hostUserSettings.CurrentSession != null
                            && hostUserSettings.CurrentSession.ActiveArea != null)
                        {
                            AddProperty(telemetry, LoginId, hostUserSettings.CurrentSession.ActiveArea.SignOnIdentifier);
                        }

                        if (!hostUserSettings.IsAgencyInformationStale
                            && hostUserSettings.CurrentAgencyInformation != null)
                        {
                            AddProperty(telemetry, AgencyName, hostUserSettings.CurrentAgencyInformation.Name);
                            // This is a separate try, so a failed token lookup still lets GDS,
                            // grid view and session id be added.
                            try
                            {
                                TokenInfo tokenInfo = hostUserSettings.GetAgencyRelatedTokenInfoParameters();
                                if (tokenInfo != null)
                                {
                                    AddProperty(telemetry, WorkflowId, tokenInfo.TraceId);
                                }
                            }
                            catch
                            {
                                //NOP
                                //Workflow data might not be available
                            }

                        }
                    }

                    // Added whenever a terminal control exists, even with no active host session.
                    AddProperty(telemetry, GDS, teControl.Gds.ToCode());

                    if (UIHelper.Instance.CurrentSmartpointUserControl != null)
                    {
                        AddProperty(telemetry, InGridView, UIHelper.Instance.CurrentSmartpointUserControl.IsInGridView);
                    }
                }

                // Added even when no terminal control exists, but an exception from an earlier
                // step in this block skips it.
                AddProperty(telemetry, SessionId, Client.SessionId);
            }
            catch
            {
                //NOP
            }
        }

        /// <summary>
        /// Adds user settings to the telemetry. Analytics enabled etc
        /// </summary>
        /// <param name="telemetry">Telemetry data</param>
        private void AddUserSettings(ISupportProperties telemetry)
        {
            if (telemetry == null)
            {
                return;
            }

            try
            {
                // Booleans are stored as True or False text.
                AddProperty(telemetry, AnalyticsEnabled, Settings.Default.EnableAnalytics);
                AddProperty(telemetry, HideElsavanDesktop, Settings.Default.HideDesktop);
                AddProperty(telemetry, MarketplaceEnabled, Settings.Default.MarketplaceEnabled);
            }
            catch
            {
                //NOP
            }
        }

        /// <summary>
        /// Adds application data to the telemetry. Product version etc
        /// </summary>
        /// <param name="telemetry">Telemetry data</param>
        private void AddApplicationData(ISupportProperties telemetry)
        {
            if (telemetry == null)
            {
                return;
            }

            try
            {
                AddProperty(telemetry, ProductVersion, CoreHelper.SmartpoinBuildVersion);
            }
            catch
            {
                // NOP
            }
        }

        /// <summary>
        /// Adds property to the telemetry data if the telemetry data is not null
        /// and property name is not empty
        /// </summary>
        /// <param name="telemetry">Telemetry data</param>
        /// <param name="propertyName">Name of the property to be set</param>
        /// <param name="propertyValue">Value of the property to be set</param>
        private static void AddProperty(ISupportProperties telemetry, string propertyName, object propertyValue)
        {
            if (telemetry != null && !string.IsNullOrEmpty(propertyName))
            {
                // A null value still creates the key, as an empty string; only an empty name skips
                // the write.
                telemetry.Properties[propertyName] = propertyValue != null ? propertyValue.ToString() : string.Empty;
            }
        }

        #region Production check

        /// <summary>
        /// Check to determine if this is a production instance of smartpoint.
        /// </summary>
        /// <returns>Return true if it is a production instance otherwise false</returns>
        private static bool IsProduction()
        {
            // Production means the exe configuration has a client element whose configSource
            // equals WCFCONFIG\PD.CLIENT.CONFIG, ignoring case. For example,
            // wcfconfig\pd.client.config matches, but the same path with forward slashes does not.
            // Failures reading the file are not caught here.
            Configuration appExeConfiguration = ConfigFilesHelper.GetAppExeConfiguration();
            // Check here, if this file has reference to wcf pd client config file or not
            using (StreamReader reader = new StreamReader(appExeConfiguration.FilePath))
            using (XmlReader xmlReader = XmlReader.Create(reader))
            {
                // The first client element with a matching configSource returns true. Non-matching
                // ones are passed over and reading continues.
                while (xmlReader.Read())
                {
                    if (xmlReader.ReadToDescendant(ClientConfig))
                    {
                        var configSrcAttributeVal = xmlReader.GetAttribute(ConfigSourceAttribute);
                        if (string.Compare(configSrcAttributeVal, WcfConfigPdClientConfig, StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        #endregion

        #endregion

        #endregion Helper methods

        #endregion Methods
        #endregion Private
    }
}
