/*
 * Sets up Serilog file logging from settings, writes fatal errors to the Windows Application event
 * log and exposes a shared API call logger. Configure passes the settings to LogConfig, which
 * creates the log folder, adds the rolling JSON file sink and replaces Serilog's global logger.
 * ApiLogger writes through that global logger, so its entries reach the file only after Configure
 * has run; before that, Serilog's default logger discards them. LogFatalError does not depend on
 * Configure.
 */
using System;
using System.Diagnostics;
using Serilog;
using Serilog.Exceptions;
using Serilog.Exceptions.Core;
using Serilog.Formatting.Json;
using Serilog.Sinks.RollingFile;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Logging
{
    /// <summary>
    /// Simple static wrapper on .NET logging API
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Used as both the log name and the event source name.
        /// </summary>
        private const string EventLogName = "Application";
        
        
        /// <summary>
        /// Configure logging facility
        /// </summary>
        /// <param name="settings">Settings</param>
        public static void Configure(ILogSettings settings)
        {
            LogConfig.Configure(settings);
        }

        /// <summary>
        /// Log fatal error
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="exception">Exception</param>
        public static void LogFatalError(string message, Exception exception)
        {
            using (var eventLog = new EventLog(EventLogName))
            {
                // With an exception, the message and the exception text are joined by a line
                // break; with null, the message is used alone.
                var fullMessage = null == exception ? message : string.Format("{0}\r\n{1}", message, exception.ToString());
                eventLog.Source = EventLogName;
                eventLog.WriteEntry("Hotel Retail error\r\n" + fullMessage, EventLogEntryType.Error);
            }
        }
        
        /// <summary>
        /// Created once and shared by every caller.
        /// </summary>
        public static IApiLogger ApiLogger { get; } = new SeriLogger();
    }

    internal static class LogConfig
    {
        /// <summary>
        /// Configura el log
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static void Configure(ILogSettings settings)
        {
            var logConfig = new LoggerConfiguration();

            // Exception detail enrichment is added only when the settings ask for it.
            if (settings.EnrichWithExceptionDetails)
                logConfig = logConfig.Enrich.WithExceptionDetails();

            // The folder is created before the sink is built so log files can be written there.
            var dirpathLog = settings.LogFilePath;
            if (!System.IO.Directory.Exists(dirpathLog))
                System.IO.Directory.CreateDirectory(dirpathLog);

            // Replaces the process-wide Serilog logger that SeriLogger writes to.
            Serilog.Log.Logger = logConfig.AddRollingFileConfiguration(settings).CreateLogger();
        }
    }

    internal static class LoggerConfigurationExtension
    {
        /// <summary>
        /// Add roolingFile configuration
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static LoggerConfiguration AddRollingFileConfiguration(this LoggerConfiguration configuration,
            ILogSettings settings)
        {
            // Converts megabytes to bytes; for example, 10 becomes 10485760.
            var megabytes = settings.LogFileSizeMb*1024*1024;

            // The sink fills {Date} in the file name, and JSON output includes the rendered
            // message text; the count limit sets how many files are kept.
            return configuration.WriteTo.Sink(
                new RollingFileSink($@"{settings.LogFilePath}\log-hr-{{Date}}.txt", new JsonFormatter(renderMessage: true), megabytes,
                    settings.LogFileCountLimit));
        }
    }
    
    /// <summary>
    /// A plain settings holder with no defaults or validation.
    /// </summary>
    public class LogSettings : ILogSettings
    {
        public string LogFilePath { get; set; }
        public bool EnableLog { get; set; }
        public int LogFileSizeMb { get; set; }
        public int LogFileCountLimit { get; set; }
        public bool EnrichWithExceptionDetails { get; set; }
    }
}
