/*
 * Wraps Serilog's process-wide static logger: an enable call installs a Seq sink or a rolling JSON
 * file sink and opens a flag, and LogInfo and LogError write only while that flag is set. Each
 * entry is prefixed with, and tagged by, its caller's file and member, plus the telemetry session
 * id.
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
    /// Same behaviour as the Elsavan Desktop service but tagged "Smartpoint" and writing to log-
    /// files; changes to one usually belong in both.
    /// </summary>
    public class LoggingService : ILoggingService
    {
        private const string ApplicationType = "Smartpoint";
        private const string DefaultSeqServerAddress = "http://localhost:5341";
        private const string LoggingFolder = "Logs";
        private const string LoggingFileSchema = "log-.txt";
        /// <summary>
        /// A per-file size cap of 1,048,576 bytes (1024 × 1024).
        /// </summary>
        private const long FileSizeLimitBytes = 1048576L;
        public bool IsLoggingEnabled { get; private set; }

        public void EnableSeqLogger()
        {
            // Opened first so the confirmation LogInfo below is not dropped.
            IsLoggingEnabled = true;
            // Log.Logger is static and shared, so this replaces whatever sink either service
            // installed last.
            Log.Logger = new LoggerConfiguration()
                .WriteTo
                .Seq(DefaultSeqServerAddress)
                .CreateLogger();
            LogInfo($"Seq logger has been enabled");
        }

        public void EnableFileLogger()
        {
            string filelocation = Path.Combine(
                HotelRetailLocalDirectoryHelper.CompileDirectory(LoggingFolder),
                LoggingFileSchema);

            IsLoggingEnabled = true;
            // The enricher adds exception details to the JSON entries; the null argument is the
            // retained file count limit.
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
            // Must come before the flag change, or this entry would be filtered out.
            LogInfo($"Logger has been disabled");
            IsLoggingEnabled = false;
        }

        /// <summary>
        /// With no arguments the entry is just the caller prefix; obj, if given, becomes the
        /// Attachment property.
        /// </summary>
        public void LogInfo(string info = default, object obj = default, [CallerFilePath] string callerFilePath = default, [CallerMemberName] string callerMemberName = default)
        {
            if (IsLoggingEnabled)
            {
                // Only the file name without its extension is kept, so Orders.cs called from Load
                // yields the prefix [Orders : Load].
                var callerFileName = Path.GetFileNameWithoutExtension(callerFilePath);
                info = $"[{callerFileName} : {callerMemberName}] {info}";

                // The true flag on Attachment destructures obj into fields; the scalar tags let
                // queries filter by application, caller and member.
                Log.Logger
                    .ForContext("Application", ApplicationType, false)
                    .ForContext("Caller", callerFileName,  false)
                    .ForContext("Member", callerMemberName,  false)
                    .ForContext("Attachment", obj, true)
                    .ForContext("SessionId", Telemetry.Context.SessionId, false)
                    .Information(info);
            }
        }

        /// <summary>
        /// Pass message by name; a positional value would need explicit caller arguments, replacing
        /// the compiler-supplied ones.
        /// </summary>
        public void LogError(Exception exception, [CallerFilePath] string callerFilePath = default, [CallerMemberName] string callerMemberName = default, string message = default)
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
