using System;

namespace Fenvato.GallaDor.Utils.Logging
{
    /// <summary>
    /// Default implementation for the ILoggingHandler
    /// </summary>
    /// <seealso cref="ILoggingHandler" />
    public sealed class LoggingHandler : ILoggingHandler
    {
        #region Properties
        /// <summary>
        /// Gets or sets the name source of the log.
        /// </summary>
        /// <value>The name of the log.</value>
        public string Name { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Logs information with the specified level.
        /// </summary>
        /// <param name="level">log level</param>
        /// <param name="message">message to log</param>
        public void Log(LogLevel level, string message)
        {
            // Dispatch goes to the level object. Only Warning, Information and Verbose accept a
            // message without an exception; Fatal and Error throw InvalidOperationException here.
            level.Log(this, message);
        }

        /// <summary>
        /// Logs information about the exception and throws it.
        /// </summary>
        /// <typeparam name="T">Exception to log and throw.</typeparam>
        /// <param name="message">Information to add to the exception log .</param>
        /// <param name="innerException">inner exception to be saved</param>
        public void LogAndThrow<T>(string message, Exception innerException)
             where T : Exception
        {
            // Builds T through its (string, Exception) constructor, so the logged entry and the
            // thrown exception carry the same message and inner exception.
            var exception = this.Invoke<T>(message, innerException);
            // The exception is logged at Fatal before it is thrown, so callers that catch it still
            // leave a trace in the log.
            this.Log(exception, message);
            throw exception;
        }

        /// <summary>
        /// Logs information about the exception and throws it.
        /// </summary>
        /// <typeparam name="T">Exception to log and throw.</typeparam>
        /// <param name="message">Information to add to the exception log .</param>
        public void LogAndThrow<T>(string message)
            where T : Exception
        {
            // A null inner exception is passed through to the constructor unchanged.
            this.LogAndThrow<T>(message, null);
        }

        /// <summary>
        /// Logs information about the exception and throws it.
        /// </summary>
        /// <typeparam name="T">Exception to log and throw.</typeparam>
        public void LogAndThrow<T>() where T : Exception
        {
            // A null message reaches Fatal logging, which then falls back to the exception's own
            // message.
            this.LogAndThrow<T>(null);
        }

        /// <summary>
        /// Logs the specified exception at fatal level.
        /// </summary>
        /// <typeparam name="T">Exception to be logged</typeparam>
        /// <param name="exception">Exception to be logged</param>
        /// <param name="message">Information to add to the exception log.</param>
        public void Log<T>(T exception, string message) where T : Exception
        {
            // Every exception logged through this handler goes to Fatal, whatever its type.
            LogLevel.Fatal.Log(this, exception, message);
        }

        /// <summary>
        /// Logs the specified exception at fatal level.
        /// </summary>
        /// <typeparam name="T">Exception to be logged</typeparam>
        /// <param name="exception">Exception to be logged</param>
        public void Log<T>(T exception) where T : Exception
        {
            // An empty message makes Fatal logging use exception.Message instead.
            this.Log(exception, string.Empty);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes the specified exception.
        /// </summary>
        /// <typeparam name="T">The exception type.</typeparam>
        /// <param name="message">Message to put in the dialog.</param>
        /// <param name="innerException">The inner exception if applied</param>
        /// <returns>
        /// Exception initialize
        /// </returns>
        private T Invoke<T>(string message, Exception innerException) where T : Exception
        {
            // Only a public constructor taking exactly (string, Exception) is matched; types that
            // only have other overloads do not match here.
            var exceptionConstructor = typeof(T).GetConstructor(
                new[] { typeof(string), typeof(Exception) });
            if (exceptionConstructor != null)
            {
                // The message and inner exception are passed positionally in the order the
                // constructor was looked up with.
                return (T)exceptionConstructor.Invoke(new object[] { message, innerException });
            }

            return default(T);
        }
        #endregion
    }
}
