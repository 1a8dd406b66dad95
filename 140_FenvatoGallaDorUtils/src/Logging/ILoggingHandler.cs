using System;

namespace Fenvato.GallaDor.Utils.Logging
{
    /// <summary>
    /// Logging Handler contract.
    /// </summary>
    public interface ILoggingHandler
    {
        /// <summary>
        /// Gets or sets the Name of the log.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Logs information with the specified level.
        /// </summary>
        /// <param name="level">log level</param>
        /// <param name="message">message to log</param>
        void Log(LogLevel level, string message);

        /// <summary>
        /// Logs the specified exception at fatal level.
        /// </summary>
        /// <typeparam name="T">Exception to be logged</typeparam>
        /// <param name="exception">Exception to be logged</param>
        /// <param name="message">Information to add to the exception log.</param>
        void Log<T>(T exception, string message) where T : Exception;

        /// <summary>
        /// Logs the specified exception at fatal level.
        /// </summary>
        /// <typeparam name="T">Exception to be logged</typeparam>
        /// <param name="exception">Exception to be logged</param>
        void Log<T>(T exception) where T : Exception;

        /// <summary>
        /// Logs information about the exception and throws it.
        /// </summary>
        /// <typeparam name="T">Exception to log and throw.</typeparam>
        /// <param name="message">Information to add to the exception log .</param>
        /// <param name="innerException">inner exception to be saved</param>
        void LogAndThrow<T>(string message, Exception innerException)
             where T : Exception;

        /// <summary>
        /// Logs information about the exception and throws it.
        /// </summary>
        /// <typeparam name="T">Exception to log and throw.</typeparam>
        /// <param name="message">Information to add to the exception log .</param>
        void LogAndThrow<T>(string message)
              where T : Exception;

        /// <summary>
        /// Logs information about the exception and throws it.
        /// </summary>
        /// <typeparam name="T">Exception to log and throw.</typeparam>
        void LogAndThrow<T>() where T : Exception;
    }
}
