using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Text;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.GallaDor.Utils
{
    /// <summary>
    /// Logs and Throws exceptions centrally
    /// </summary>
    public sealed class ExceptionLoggingHandler
    {
        /// <summary>
        /// Logs and Throws an Exception
        /// </summary>
        /// <typeparam name="T">Type of Exception to throw</typeparam>
        /// <param name="message">The message to attach to the exception</param>
        /// <param name="innerException">The inner exception to attach to the caught exception</param>
        public void LogAndThrow<T>(string message, Exception innerException) where T : Exception
        {
            // Builds T through its (string, Exception) constructor; a type without one yields null
            // here, and the throw below then fails on the null.
            var exception = Invoke<T>(message, innerException);
            // Logging happens before the throw so the entry is written even if a caller swallows
            // the exception.
            this.Log(exception, message);
            throw exception;
        }

        /// <summary>
        /// Logs and Throws an Exception
        /// </summary>
        /// <typeparam name="T">Type of Exception to throw</typeparam>
        /// <param name="message">The message to attach to the exception</param>
        public void LogAndThrow<T>(string message) where T : Exception
        {
            this.LogAndThrow<T>(message, null);
        }

        /// <summary>
        /// Logs and Throws an Exception
        /// </summary>
        /// <typeparam name="T">Type of Exception to throw</typeparam>
        public void LogAndThrow<T>() where T : Exception
        {
            // Passes a null message, so Log falls back to the exception's own message text.
            this.LogAndThrow<T>(null);
        }

        /// <summary>
        /// Logs an exception
        /// </summary>
        /// <param name="exception">The Exception to Log</param>
        /// <param name="message">Message to log with the exception</param>
        public void Log<T>(T exception, string message) where T : Exception
        {
            StringBuilder builder = new StringBuilder();

            // An empty or null message is replaced by the exception's own message, so the log line
            // is never blank.
            if (string.IsNullOrEmpty(message))
            {
                message = exception.Message;
            }

            // Process Fault exceptions
            if (exception as FaultException<ExceptionDetail> != null
                && (exception as FaultException<ExceptionDetail>).Detail?.InnerException != null)
            {
                // For a WCF fault carrying server-side detail, the inner server message is logged
                // in place of the caller's message.
                message = (exception as FaultException<ExceptionDetail>).Detail.InnerException.Message;
            }

            builder.AppendLine(message);
            // The stack trace is empty when the exception was created here and not yet thrown, as
            // in LogAndThrow.
            builder.AppendLine(exception.StackTrace);

            var exceptionDetails = builder.ToString();

            Tracing.LogError(exception, exceptionDetails);
        }

        /// <summary>
        /// Logs an exception
        /// </summary>
        /// <param name="exception">The Exception to Log</param>
        public void Log<T>(T exception) where T : Exception
        {
            this.Log(exception, string.Empty);
        }

        /// <summary>
        /// Used to invoke the constructor of the Exception Type T
        /// </summary>
        private T Invoke<T>(string message, Exception innerException) where T : Exception
        {
            // Reflection lookup for a public constructor taking exactly (string, Exception).
            var constructor = typeof(T).GetConstructor(new[] { typeof(string), typeof(Exception) });

            if (constructor != null)
            {
                return (T)constructor.Invoke(new object[] { message, innerException });
            }

            // Returns null when T has no matching constructor.
            return default(T);
        }
    }
}
