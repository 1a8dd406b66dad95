/*
 * Attaches shared key-value properties to custom trace events built with the Application Insights
 * listener library, and reads that library's desktop session id by reflection. SetInsights
 * replaces the shared dictionary and adds this assembly's version under "<name>-VERSION". Each
 * TraceEvent or TraceErrorEvent builds a new TraceCustomEvent, adds the window id, any
 * call-specific values and the shared properties, then executes it. MakeTraceInfo and
 * MakeTraceError bind a window id and category into delegates, so callers pass only the message.
 */
extern alias ApplicationInsightsListener;
namespace Fenvato.Smartpoint.HybridCommonModule.Wrappers
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using Fenvato.Logging;
    using ApplicationInsightsListener::Fenvato.Tracing.ApplicationInsightsListener;

    public static class ApplicationsInsightsTraceListenerWrapper
	{
		/// <summary>
		/// Starts empty, so events traced before SetInsights carry only their own properties;
		/// SetInsights swaps in the caller's dictionary rather than merging into this one.
		/// </summary>
		static Dictionary<string, string> _insights = new Dictionary<string, string>();

		internal static void SetInsights(Dictionary<string, string> insights)
		{
			_insights = insights;
			EnsureAssemblyInfoAdded(_insights);
		}

		private static void EnsureAssemblyInfoAdded(Dictionary<string, string> insights)
		{
            var hybridCommonModuleAssembly = Assembly.GetExecutingAssembly();
			var assemblyName = hybridCommonModuleAssembly.GetName().Name;
			var assemblyVersion = hybridCommonModuleAssembly.GetName().Version.ToString();
			// With a null dictionary, null?.ContainsKey yields null, and null == false is false,
			// so nothing is added. A version key that is already present keeps its existing value.
			if (insights?.ContainsKey(assemblyName + "-VERSION") == false)
				insights.Add(assemblyName + "-VERSION", assemblyVersion);
		}

		public static string GetDesktopSessionId()
		{
			string sessionId = string.Empty;

			var applicationInsightsTraceListenerType = typeof(ApplicationInsightsListener::Fenvato.Tracing.ApplicationInsightsListener.ApplicationsInsightsTraceListener);

			// Reads the listener's non-public static field named "Client". If that field is
			// missing or holds no ApplicationInsightsClient, the method returns an empty string.
			FieldInfo clientField = applicationInsightsTraceListenerType.GetField("Client", BindingFlags.Static | BindingFlags.NonPublic);
			var clientValue = clientField?.GetValue(null);

			var client = clientValue as ApplicationInsightsClient;

			if (client is ApplicationInsightsClient applicationInsightsClient)
            {
                sessionId = applicationInsightsClient.SessionId;
            }

            return sessionId;
		}

		public static void TraceEvent(string message, TraceCustomEvent.EventType eventType, string category, string windowId)
		{
			var traceCustomEvent = new TraceCustomEvent(message, eventType, category);
			traceCustomEvent.AddProperty("Cryptic Entry", windowId);
			AddMetaInsights(_insights, traceCustomEvent);
			traceCustomEvent.Execute();
		}

		public static void TraceErrorEvent(string message, TraceCustomEvent.EventType eventType, string category, string windowId, string error)
		{
			var traceCustomEvent = new TraceCustomEvent(message, eventType, category);
			traceCustomEvent.AddProperty("Cryptic Entry", windowId);
			traceCustomEvent.AddProperty("error", error);
			AddMetaInsights(_insights, traceCustomEvent);
			traceCustomEvent.Execute();
		}

		static public void TraceEvent(string message, TraceCustomEvent.EventType eventType, string category, string windowId, Dictionary<string, string> parameters)
		{
			var traceCustomEvent = new TraceCustomEvent(message, eventType, category);
			traceCustomEvent.AddProperty("Cryptic Entry", windowId);

			// A null parameter set is treated as empty, so only the window id and shared
			// properties are added.
			if (parameters == null)
			{
				parameters = new Dictionary<string, string>();
			}

			// Call-specific parameters are added before the shared insights.
			AddMetaInsights(parameters, traceCustomEvent);
			AddMetaInsights(_insights, traceCustomEvent);
			traceCustomEvent.Execute();
		}

		static void AddMetaInsights(Dictionary<string, string> insights, TraceCustomEvent traceCustomEvent)
		{
			foreach (KeyValuePair<string, string> pair in insights)
			{
				traceCustomEvent.AddProperty(pair.Key, pair.Value);
			}
		}
        static public Action<string> MakeTraceInfo(string windowId, string category)
        {
            return message => ApplicationsInsightsTraceListenerWrapper.TraceEvent(message, TraceCustomEvent.EventType.Notification, category, windowId);
        }
        /// <summary>
        /// Errors are traced with the Notification event type too; the error text travels in the
        /// "error" property.
        /// </summary>
        static public Action<string, string> MakeTraceError(string windowId, string category)
        {
            return (message, error) => ApplicationsInsightsTraceListenerWrapper.TraceErrorEvent(message, TraceCustomEvent.EventType.Notification, category, windowId, error);
        }
    }
}
