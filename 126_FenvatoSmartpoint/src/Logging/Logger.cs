/*
 * Writes trans-log records to the "AppsTraceSource" trace source and passes message-queue purges
 * on to a logging plugin. LogROIMessage builds a multi-line text from the tracking data, the
 * current GDS and the amounts of each fare, then writes it from a background task. LogException
 * writes an exception's message and stack trace on the calling thread. Both wrap the text in a
 * TransLogMessage passed to TraceData, so the listeners configured for that source receive the
 * object. PurgeTransMessageQueue loads the plugin named in configuration through MEFHelper and
 * hands it the token.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Configuration;
using System.ComponentModel.Composition;
using System.Globalization;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Helpers.UI;

#endregion

namespace Fenvato.Smartpoint.Logging
{
    /// <summary>
    /// This Class maintains the logger instance to write trans logs.
    /// </summary>
    public class Logger
    {
        #region Public Functions
        /// <summary>
        /// The listeners and switch for a TraceSource come from the application configuration entry
        /// with the same name.
        /// </summary>
        internal static TraceSource traceSource = new TraceSource("AppsTraceSource");
        /// <summary>
        /// Shared by all three methods, so calls from different threads enter their locked blocks
        /// one at a time.
        /// </summary>
        internal static object thisLock = new object();
        /// <summary>
        /// Evaluated during type initialization. If this path cannot be built, the first use of
        /// Logger throws TypeInitializationException.
        /// </summary>
        internal static string AppFolder = Path.Combine(Fenvato.Smartpoint.InstallationData.InstalledData.LocalAppDataFolder.FullName, "Fenvato.Smartpoint", "Smartpoint");
        #region specila Logger methods:

        /// <summary>
        /// Logs the RO i message.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="trackingID">The tracking ID.</param>
        /// <param name="recordLocator">The record locator.</param>
        /// <param name="PCC">The PCC.</param>
        /// <param name="originApplicationId">The origin application id.</param>
        /// <param name="fareAmount">The fare amount.</param>
        public static void LogROIMessage(string action, string trackingID, string recordLocator,
                                                string PCC, string originApplicationId, AirFiledFareQuote fareAmount)
        {
            StringBuilder messageToLog = new StringBuilder();
            // Reads the GDS of the current control's connection. This throws before anything is
            // logged if that chain is not set up.
            string gds = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds.ToString();
            messageToLog.Append(String.Format("TrackingId: {0} Pnr: {1} Pcc: {2} GDS{3} ApplicationId: {4} \n", trackingID, recordLocator, PCC, gds, originApplicationId));

            // A null quote, or one with no fares, produces only the header line.
            if (fareAmount != null)
            {
                // if there is one or more ffqu, log the base amount and taxes for each.
                if (fareAmount.Fares != null && fareAmount.Fares.Count > 0)
                {
                    int i = 0;
                    foreach(AirFiledFare fare in fareAmount.Fares)
                    {
                        messageToLog.Append(String.Format("TrackingId: {0} FFQU[{1}] BaseAmount={2} TaxAmount={3}\n", i.ToString(CultureInfo.InvariantCulture), fare.ToString(), fare.BaseAmount.ToString(CultureInfo.InvariantCulture), fare.TaxAmount.ToString(CultureInfo.InvariantCulture)));
                        i++;
                    }
                }
            }

            lock(thisLock)
            {
                // The lock covers only starting the task. TraceData runs later on a thread-pool
                // thread, after the lock is released. The builder is complete before the task
                // starts, so the closure reads finished text.
                Task logTask = Task.Factory.StartNew(() =>
                {
                    traceSource.TraceData(TraceEventType.Information,
                                          (int)ApplicationEventCode.LoggingEventCode.ROI,
                                          new TransLogMessage
                                          {
                                              Action = action,
                                              Classification = "Operation", 
                                              Component = "RO_Instrumentation",
                                              EventTimeStamp = DateTime.Now.ToUniversalTime().ToString(@"yyyy-MM-dd\THH\:mm\:ss\Z", CultureInfo.InvariantCulture),
                                              LogLevel = "Information",
                                              LogMessage = messageToLog.ToString(),
                                              ServiceId = "Fenvato.Smartpoint",
                                              TrackingId = trackingID,
                                              Token = "YOUR_LOGGING_TOKEN"
                                          }
                                        );
                });
            }
        }

        #endregion
        
        /// <summary>
        /// Logs the exception.
        /// </summary>
        /// <param name="ex">The ex.</param>
        public static void LogException(Exception ex)
        {
            lock (thisLock)
            {
                // Runs synchronously inside the lock. A null ex throws NullReferenceException when
                // the message is built.
                traceSource.TraceData(TraceEventType.Information,
                    (int)ApplicationEventCode.LoggingEventCode.ErrorInfoFromLibrary,
                    new TransLogMessage
                    {
                        Action = "Failed",
                        Classification = "Software-Exception",
                        Component = "RO_Instrumentation",
                        EventTimeStamp = DateTime.Now.ToUniversalTime().ToString(@"yyyy-MM-dd\THH\:mm\:ss\Z", CultureInfo.InvariantCulture),
                        LogLevel = "Information",
                        LogMessage = string.Format("An exception occured \n{0}\n {1}", ex.Message, ex.StackTrace),
                        ServiceId = "Fenvato.Smartpoint",
                        TrackingId = ""
                    }
                );
            }
        }

        /// <summary>
        /// This method check if message queue is purged or not.        
        /// </summary> 
        /// <param name="token"></param>       
        public static void PurgeTransMessageQueue(String token)
        {
            lock (thisLock)
            {
                // The setting must match the Name metadata of an exported plugin exactly, since
                // the match uses string.Equals.
                string assemblyName = ConfigurationManager.AppSettings["LoggingAssemblyName"];
                // A new catalog over the "Logging" directory is built and composed on every call.
                MEFHelper<ITransLogging> mefHelper = new MEFHelper<ITransLogging>("Logging");
                ITransLogging assembly = mefHelper.GetPluginByName(assemblyName);
                // When no plugin has a matching name, GetPluginByName returns null and this call
                // throws NullReferenceException.
                assembly.PurgeTransMessageQueue(token); 
            }
        }      

        #endregion
    }    
}
