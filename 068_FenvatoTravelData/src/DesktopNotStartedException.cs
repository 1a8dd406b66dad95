using System;
using System.Runtime.Serialization;

namespace Fenvato.TravelData {
    /// <summary>
    /// The exception that is thrown when the Desktop is not started.
    /// </summary>
    [Serializable()]
    public class DesktopNotStartedException : Exception {
        /// <summary>
        /// Initializes a new instance of the DesktopNotStartedException class with default properties.
        /// </summary>
        public DesktopNotStartedException() {
        }

        /// <summary>
        /// Initializes a new instance of the DesktopNotStartedException class, referencing
        /// its message string.
        /// </summary>
        /// <param name="message">The message that explains the reason for the exception.</param>
        public DesktopNotStartedException(string message)
            : base(message) {
        }

        /// <summary>
        /// Initializes a new instance of the DesktopNotStartedException class, referencing
        /// its message string, and the inner exception which is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that explains the reason for the exception.</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        public DesktopNotStartedException(string message, Exception inner)
            : base(message, inner) {
        }

        /// <summary>
        /// Initializes a new instance of the DesktopNotStartedException class
        /// with serialized data.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo
        /// that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext
        /// that contains contextual information about the source or destination.</param>
        protected DesktopNotStartedException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) {
        }
    }
}
