using System;
using System.IO;
using System.Text;
using System.Threading;

using System.Diagnostics;

namespace PriveNo {
	/*
	<summary>
	This class is the Client Interface class.  All delegates and event are defined in this class.  
	This class is the base class for both the ClientSocket and 
	ClientSerial classes that creates the link for communication
	between the PriveNo and a transport (COM port or socket).
	</summary>
	<remarks>Each request for a terminal session must call the RequestTerminal method.  I
	f successful, the Data, MessageSent, MessageSending, StatusChanged, and TerminalStarted
	events can occur.  Either a bye message from the server and a TerminalEnded event will 
	be thrown or a TerminalDisconnect method must be called, which will raise the TerminalEnded event.
	If your appliation can have multiple TerminalShell objects be connected a the same time 
	for the same ClientInterface then you must have your own synchronizing mechanism for the 
	ClientInterface object to make sure that only one TerminalShell object attached
	to the terminal at a time requests new terminals and closes them.
	<para>This class is the base class to the built in delegates and event of this PriveNo.  In addition, 
	this class creates the logging classes and the routines to call the event.  Creating the logging 
	classes and the methods to call the event through the base class allows the user to only have to 
	setup the logging in one instance of this class (either in one ClientSocket or one ClientSerial object 
	in an instance of the PriveNo).
	</remarks> 
	*/
	public class ClientInterface : IDisposable {
		/// <summary>
		/// These names are static, so they are shared by every ClientInterface; the most recently
		/// constructed instance decides where all instances log.
		/// </summary>
		internal static string eventLogName = "NONE";
		internal static string eventLogSourceName = "NONE";
		/// <summary>
		/// Static for the same reason, so one instance created with empty names turns logging off
		/// for every other instance.
		/// </summary>
		private static Boolean isEventLog = false;
		private ErrorEventHandler h;
		/// <summary>
		/// Creates an error event that returns information about the exception 
		/// which caused the error.
		/// </summary>
		/// <remarks><para>The ErrorEvent event triggers every time the PriveNo internally 
		/// logs an error that it has encountered.  ErrorEvents occur for
		/// all exceptions, including any that are nested (from the first encountered exception to
		/// all of its nested exceptions), that are caught inside the PriveNo.  This allows the 
		/// user to insert an error logging method for all exceptions (including any nested exceptions) 
		/// that occur inside the PriveNo. </para>
		/// <para>The ErrorEventHandler class returns the complete exception via the 
		/// System.IO.ErrorEventArgs class</para></remarks>
		public event ErrorEventHandler ErrorEvent {
			add {
				// The handler list is swapped in with compare-and-exchange, and the loop retries
				// when another thread changed the list between the read and the exchange, so
				// concurrent subscribers are not lost.
				ErrorEventHandler e = h;
				ErrorEventHandler s;
				do {
					s = e;
					ErrorEventHandler t = (ErrorEventHandler)(Delegate.Combine(s, value));
					e = Interlocked.CompareExchange<ErrorEventHandler>(ref h, t, s);
				} while (e != s);
			}
			remove {
				ErrorEventHandler e = h;
				ErrorEventHandler s;
				do {
					s = e;
					ErrorEventHandler t = (ErrorEventHandler)(Delegate.Remove(s, value));
					e = Interlocked.CompareExchange<ErrorEventHandler>(ref h, t, s);
				} while (e != s);
			}
		}

		private bool isDisposed = false;

/*
<summary>Primary constructor for the base client.  ClientSocket and ClientSerial Inherit their constructors from this constructor.</summary>
<param name="EventLogName">The name of the Event Log where a new log will be initiallized (i.e. "Application",
or "MyEventLog").</param>
<param name="EventSource">The name of the Event Source where a new log will be initiallized (i.e. "PriveNo",
"MyEventSource").</param>
<remarks>Only 1 event log and event source can be active in an application.
<para>If either the EventLogName or the EventSource parameter is a empty string, the Event log code is ignored and not initialized</para>
<para>If the event log is specified but the eventSource is not specified then the Event log code is not initalized.  The same is 
true if only the eventSource parameter is specified but not the eventLogName parameter.</para></remarks>
*/
		public ClientInterface(string EventLogName, string EventSource) {
			eventLogName = EventLogName;
			eventLogSourceName = EventSource;
			// Both names must be non-empty for logging to be enabled; null counts as non-empty
			// here, so null names turn logging on.
			if((EventSource!=string.Empty) && (EventLogName!=string.Empty))
					isEventLog = true;
				else
					isEventLog = false;
		}
		internal void ClientExceptionHandler(Exception e) {
			// After Dispose, errors are neither raised to handlers nor logged.
			if (isDisposed) return;
			// Handlers run on the caller's thread before the event log write, so an exception
			// thrown by a handler prevents the log entry.
			if (h!=null) {
				ErrorEventArgs ex = new System.IO.ErrorEventArgs(e);
				h(this, ex);
			}
			StringBuilder bufr = new StringBuilder();

			bufr.AppendFormat("Client Interface Error Taken - Exception Data:\r\nException: {0}\r\n\r\nStack Trace: {1}",e.Message,e.StackTrace);
			logItem(bufr.ToString(),EventLogEntryType.Error);
		}

		/*
		<summary>Internal method to write messages to the log.  Messages are only written, if the event log
		and source have been specified in the ClientInterface constructor.</summary>
		<param name="logMessage">The test of the message.</param>
		<param name="eventEntryType">The Event log type (Error, FailureAudit, Information, SucessAudit, or Warning)</param>
		*/	
		internal void logItem(string logMessage, EventLogEntryType eventEntryType) {
			if (isDisposed) return;
			if (isEventLog) {
				try {
					// A write failure is not rethrown; it is raised to ErrorEvent handlers
					// instead. It does not go through ClientExceptionHandler, which avoids
					// recursing back into logItem.
					System.Diagnostics.EventLog.WriteEntry(eventLogSourceName, logMessage, eventEntryType);
				} catch (Exception logError) {
					Exception newLogError = new Exception("ClientInterface - Error writing to the EventLog: " + eventLogName + " with SourceName: " + eventLogSourceName + ".  Exception Text: " + logError.Message);
					if (h!=null) {
						ErrorEventArgs ex = new System.IO.ErrorEventArgs(newLogError);
						h(this, ex);
					}
				}
			}
		}
/*
<summary>Creates a log manually from any object that inherits this interface.  </summary>
<param name="logMessage">The test of the message.</param>
<param name="ex">The exception.</param> 
<remarks>The message is written in the  EventLogEntryType.Error event log.</remarks> 
*/		
		public static void ClientLogException(string logMessage, Exception ex) {
			string newLogMessage = String.Format("{0}\r\n\r\nException: {1}\r\n\r\nStack Trace: {2}",logMessage,ex.Message,ex.StackTrace);
			// Unlike ClientLogItem, this path ignores whether logging was enabled, so it can run
			// with the default names.
			WriteEntry(EventLogEntryType.Error,newLogMessage);
		}
		/*
		<summary>Manually creates an event log entry from any object that inherits this interface.  The message is written if the event log name
		and source have been specified in the client interface constructor.</summary>
		<param name="logMessage">The test of the message.</param>
		<param name="eventEntryType">The Event log type (Error, FailureAudit, Information, SucessAudit, or Warning)</param>
	*/	
		public static void ClientLogItem(string logMessage, EventLogEntryType eventEntryType) {
			// Failures are swallowed here, so a caller gets no sign that an entry was not written.
			if (isEventLog) {
				try {
					System.Diagnostics.EventLog.WriteEntry(eventLogSourceName,logMessage, eventEntryType);
				} catch {
				}
			}
		}

		/*
		<summary>Writes an event log message</summary>
		<param name="Message">The test of the message.</param>
		<param name="Type">The Event log type (Error, FailureAudit, Information, SucessAudit, or Warning)</param>
	*/	
		public static void WriteEntry(EventLogEntryType Type,string Message) {
			// Every entry written through this method uses event ID 400.
			int EventID = 400;
			EventLog InformationLog = null;

			InformationLog = new EventLog(eventLogName);
			InformationLog.Source = eventLogSourceName;
			try {
				InformationLog.WriteEntry(Message, Type, EventID);}
			catch (Exception e) {
				string newMessage = String.Format("{0}\r\n\r\nOriginal message: {1}",e.Message,Message);
				// The fallback write uses a fixed source name; an exception from this second write
				// is not caught and reaches the caller.
				EventLog.WriteEntry("PriveNo Interface", newMessage);
				return;
				}
			return;
			}

		public void Dispose() {
			// A second Dispose call returns here, before the dispose-time log entry is written
			// again.
			if (isDisposed) return;
			Dispose(true);
			GC.SuppressFinalize(this);
			// This runs after isDisposed is set, and logItem returns on isDisposed, so this entry
			// is never written.
			logItem("ClientInterface Dispose has been called.",EventLogEntryType.Information);
		}

		protected virtual void Dispose(bool disposing) {
			// Holds the lock on this instance while setting the flag; derived classes overriding
			// Dispose(bool) should call this base method so the flag is still set.
			lock (this) {
				if (disposing) {
				}
				isDisposed = true;
			}
			return;
		}
	}
}
