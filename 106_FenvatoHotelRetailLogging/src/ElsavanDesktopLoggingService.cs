/*
 * Gates log writes behind a flag and sends them through Serilog's process-wide static logger,
 * which each enable method replaces with either a Seq sink or a rolling JSON file sink. Until one
 * of them runs, IsLoggingEnabled is false and LogInfo and LogError write nothing. Each entry
 * carries the caller's file and member, both in a message prefix and as properties, plus the
 * telemetry session id.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Serilog;
using Serilog.Events;
using Serilog.Exceptions;
using Serilog.Formatting.Json;
using Serilog.Sinks.RollingFile;
using Fenvato.Core.Helpers;
using Fenvato.Core.Services;
using Fenvato.Tracking;
using Telemetry = Fenvato.Tracking.Telemetry;

namespace Fenvato.HotelRetail.Logging
{
    /// <summary>
    /// Routes tagged entries to the process-wide Serilog logger; entries carry the Elsavan Desktop
    /// application tag and write to GD_log files, so they can be told apart from the Smartpoint
    /// service's output.
    /// </summary>
    public class ElsavanDesktopLoggingService : ILoggingService
    {
        private const string ApplicationType = "Elsavan Desktop";
        private const string DefaultSeqServerAddress = "http://localhost:5341";
        private const string LoggingFolder = "Logs";
        private const string LoggingFileSchema = "GD_log-.txt";
        /// <summary>
        /// 1024 × 1024 = 1,048,576 bytes, a 1 MiB size cap for each log file.
        /// </summary>
        private const long FileSizeLimitBytes = 1048576L;
        public bool IsLoggingEnabled { get; private set; }

        public void EnableSeqLogger()
        {
            IsLoggingEnabled = true;
            // Swaps the shared static logger, so the other logging service's entries go here too;
            // unlike the file logger, this one adds no exception-detail enricher.
            Log.Logger = new LoggerConfiguration()
                .WriteTo
                .Seq(DefaultSeqServerAddress)
                .CreateLogger();
            // Runs after the flag is set, so this entry passes the gate.
            LogInfo($"Seq logger has been enabled");
        }

        public void EnableFileLogger()
        {
            string filelocation = Path.Combine(
                HotelRetailLocalDirectoryHelper.CompileDirectory(LoggingFolder),
                LoggingFileSchema);

            IsLoggingEnabled = true;
            // The final null is the retained file count limit; renderMessage writes the rendered
            // text beside the template.
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithExceptionDetails()
                .WriteTo.Sink(new RollingFileSink(
                    filelocation,
                    new JsonFormatter(renderMessage: true),
                    FileSizeLimitBytes,
                    null))
                .CreateLogger();
            LogInfo("File logger has been enabled");
        }
        
        public void DisableLogger()
        {
            // Written before the flag is cleared, or the gate would skip it; Log.Logger itself
            // stays configured.
            LogInfo($"Logger has been disabled");
            IsLoggingEnabled = false;
        }

        public virtual void LogInfo(string info = default,object obj = default, [CallerFilePath] string callerFilePath = default, [CallerMemberName]string callerMemberName = default)
        {
            if (IsLoggingEnabled)
            {
                // A caller path of C:\src\Booking.cs becomes Booking, so a call from Save reads
                // [Booking : Save] followed by info, or just the prefix if info is null.
                var callerFileName = Path.GetFileNameWithoutExtension(callerFilePath);
                info = $"[{callerFileName} : {callerMemberName}] {info}";
                // Only obj is destructured into a structured property, and SessionId is read anew
                // on each call.
                Log.Logger 
                    .ForContext("Application", ApplicationType, false) 
                    .ForContext("Caller", callerFileName, false) 
                    .ForContext("Member", callerMemberName, false)
                    .ForContext("Attachment", obj, true)
                    .ForContext("SessionId", Telemetry.Context.SessionId, false)
                    .Information(info);
            }
        }

        /// <summary>
        /// message follows the caller-info parameters, so passing it positionally also means
        /// supplying file and member, which replaces the captured values.
        /// </summary>
        public virtual void LogError(Exception exception, [CallerFilePath] string callerFilePath = default, [CallerMemberName]string callerMemberName = default, string message = default)
        {
            if (IsLoggingEnabled)
            {
                var callerFileName = Path.GetFileNameWithoutExtension(callerFilePath);
                message = $"[{callerFileName} : {callerMemberName}] {message}";
                Log.Logger
                    .ForContext("Application", ApplicationType, false)
                    .ForContext("Caller", callerFileName, false)
                    .ForContext("Member", callerMemberName, false)
                    .ForContext("SessionId", Telemetry.Context.SessionId, false)
                    .Error(exception, message);
            }
        }
    }
}
