using System;
using System.Text;
using System.ServiceModel;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.GallaDor.Utils.Logging
{
    /// <summary>
    /// Class to define the level of logging
    /// </summary>
    public abstract class LogLevel
    {
        /// <summary>
        /// Shared text for the base-class defaults, which reject any call a level does not
        /// override.
        /// </summary>
        private const string MethodNotAllowed = "This log level not allows the use of this logging type";

        /// <summary>
        /// Fatal log level instance
        /// </summary>
        private static readonly LogLevel FatalLevel = new FatalLogLevel();

        /// <summary>
        /// error log level instance.
        /// </summary>
        private static readonly LogLevel ErrorLevel = new ErrorLogLevel();

        /// <summary>
        /// warning log level instance.
        /// </summary>
        private static readonly LogLevel WarningLevel = new WarningLogLevel();

        /// <summary>
        /// information log level instance
        /// </summary>
        private static readonly LogLevel InformationLevel = new InformationLogLevel();

        /// <summary>
        /// Debug log level instance
        /// </summary>
        private static readonly LogLevel VerboseLevel = new DebugLogLevel();

        /// <summary>
        /// Gets the fatal level configuration
        /// </summary>
        public static LogLevel Fatal
        {
            get
            {
                return FatalLevel;
            }
        }

        /// <summary>
        /// Gets the error level configuration
        /// </summary>
        public static LogLevel Error
        {
            get
            {
                return ErrorLevel;
            }
        }

        /// <summary>
        /// Gets the warning level configuration.
        /// </summary>
        /// <value>The warning logger</value>
        public static LogLevel Warning
        {
            get
            {
                return WarningLevel;
            }
        }

        /// <summary>
        /// Gets the information level configuration
        /// </summary>
        public static LogLevel Information
        {
            get
            {
                return InformationLevel;
            }
        }

        /// <summary>
        /// Gets the verbose logging level configuration
        /// </summary>
        public static LogLevel Verbose
        {
            get
            {
                return VerboseLevel;
            }
        }

        /// <summary>
        /// Logs the specified exception.
        /// </summary>
        /// <param name="logger">The log handler use to log the information</param>
        /// <param name="message">Message info to be set</param>
        public virtual void Log(ILoggingHandler logger, string message)
        {
            // Default for levels that do not log a bare message; only Warning, Information and
            // Verbose override this.
            throw new InvalidOperationException(MethodNotAllowed);
        }

        /// <summary>
        /// Logs the specified exception.
        /// </summary>
        /// <param name="logger">The log handler use to log the information</param>
        /// <param name="exception">The exception to be set</param>
        /// <param name="message">Message info to be set</param>
        public virtual void Log(ILoggingHandler logger, Exception exception, string message)
        {
            // Default for levels that do not log an exception; only Fatal and Error override this.
            throw new InvalidOperationException(MethodNotAllowed);
        }

        /// <summary>
        /// Fatal log level configuration.
        /// </summary>
        private class FatalLogLevel : LogLevel
        {
            /// <summary>
            /// caption of the error window
            /// </summary>
            private const string ErrorCaption = "ERROR";

            /// <summary>
            /// fatal log configuration
            /// </summary>
            /// <param name="logger">The log handler use to log the information</param>
            /// <param name="exception">The exception raised.</param>
            /// <param name="message">Message to logged</param>
            public override void Log(ILoggingHandler logger, Exception exception, string message)
            {
                StringBuilder errorMessage = new StringBuilder();

                // With a null or empty message the exception's own message is used; for example
                // Log(ex, "") logs ex.Message.
                if (string.IsNullOrEmpty(message))
                {
                    message = exception.Message;
                }

                // For WCF faults carrying ExceptionDetail, the inner detail's message replaces any
                // message from the caller, because the outer fault text is usually generic.
                if (exception is FaultException<ExceptionDetail> capiException && capiException.Detail != null && capiException.Detail.InnerException != null)
                {
                    message = capiException.Detail.InnerException.Message;
                }

                // The entry holds the message followed by the stack trace, one per line.
                errorMessage.AppendLine(message);
                errorMessage.AppendLine(exception.StackTrace);

                errorMessage.ToString();
                // The resolved message, not the caller's original, is what gets sent to tracing.
                Tracing.LogError(exception, message);

                if (!string.IsNullOrEmpty(logger.Name))
                {
                    string desktopName = logger.Name;
                }
            }
        }

        /// <summary>
        /// error log level configuration
        /// </summary>
        private class ErrorLogLevel : LogLevel
        {
            /// <summary>
            /// Error log configuration
            /// </summary>
            /// <param name="logger">The log handler use to log the information</param>
            /// <param name="exception">The exception raised.</param>
            /// <param name="message">The message to be added</param>
            public override void Log(ILoggingHandler logger, Exception exception, string message)
            {
                // A null exception is silently ignored here instead of being logged as an error.
                if (exception != null)
                {
                    Tracing.LogError(exception, message);
                }
            }
        }

        /// <summary>
        /// Warning level configuration
        /// </summary>
        private class WarningLogLevel : LogLevel
        {
            /// <summary>
            /// Warning log configuration
            /// </summary>
            /// <param name="logger">The log handler use to log the information</param>
            /// <param name="message">Message to be logged</param>
            public override void Log(ILoggingHandler logger, string message)
            {
                // Warnings are message-only; calling the exception overload on this level throws.
                Tracing.LogWarning(message);
            }
        }

        /// <summary>
        /// information level configuration
        /// </summary>
        private class InformationLogLevel : LogLevel
        {
            /// <summary>
            /// information log configuration
            /// </summary>
            /// <param name="logger">The log handler use to log the information</param>
            /// <param name="message">Message to be logged</param>
            public override void Log(ILoggingHandler logger, string message)
            {
                // Information is message-only; calling the exception overload on this level
                // throws.
                Tracing.LogInformation(message);
            }
        }

        /// <summary>
        /// Debug level configuration
        /// </summary>
        private class DebugLogLevel : LogLevel
        {
            /// <summary>
            /// Debug log configuration
            /// </summary>
            /// <param name="logger">The log handler use to log the information</param>
            /// <param name="message">Message to be logged</param>
            public override void Log(ILoggingHandler logger, string message)
            {
                // The Verbose property returns this level, so verbose messages go to verbose
                // tracing.
                Tracing.LogVerbose(message);
            }
        }
    }
}
