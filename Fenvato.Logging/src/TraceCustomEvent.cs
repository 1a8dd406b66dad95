using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Fenvato.Logging
{
    /// <summary>
    /// An analytics event: a message, its kind and category, and any properties added to it.
    /// <see cref="Execute"/> hands it to the trace listeners as a property dictionary written
    /// under its category; the Application Insights trace listener turns that dictionary into
    /// an event (or, for an error carrying an exception, an exception) telemetry.
    /// </summary>
    public class TraceCustomEvent
    {
        /// <summary>Key of the message text.</summary>
        private const string MessageKey = "Message";

        /// <summary>Key of the detailed message text.</summary>
        private const string MessageDetailsKey = "Message Details";

        /// <summary>Key of the event kind ("ERROR" makes the listener send an exception).</summary>
        private const string MessageTypeKey = "Message Type";

        /// <summary>Key of the category.</summary>
        private const string CategoryKey = "Category";

        /// <summary>Key of the exception an error event carries.</summary>
        private const string EventDataKey = "Event Data";

        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        private readonly string category;

        /// <summary>The kinds of event the callers record.</summary>
        public enum EventType
        {
            normal,
            AppEvent,
            ApplicationEvent,
            Click,
            Error,
            Event,
            Generic,
            Information,
            Notification,
            Other,
            Start,
            Success,
            Trace,
            UI,
            Unhandled
        }

        public TraceCustomEvent(string message, EventType eventType, string category)
        {
            this.category = category;
            properties[MessageKey] = message;
            properties[MessageTypeKey] = eventType.ToString();
            properties[CategoryKey] = category;
        }

        public TraceCustomEvent(string message, string messageDetails, EventType eventType, string category)
            : this(message, eventType, category)
        {
            properties[MessageDetailsKey] = messageDetails;
        }

        /// <summary>An error event that carries the exception itself.</summary>
        public TraceCustomEvent(Exception exception, string category)
            : this(exception.Message, EventType.Error, category)
        {
            properties[EventDataKey] = exception;
        }

        /// <summary>Adds (or replaces) a property sent with the event.</summary>
        public void AddProperty(string name, object value)
        {
            properties[name] = value;
        }

        /// <summary>Writes the event to the trace listeners.</summary>
        public void Execute()
        {
            Trace.Write(new Dictionary<string, object>(properties), category);
        }
    }
}
