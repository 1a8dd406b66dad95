using System;
using System.Runtime.Serialization;
using Fenvato.TravelData.Factory;

namespace Fenvato.TravelData {
    /// <summary>
    /// The exception that is thrown when the current Desktop user is not signed on.
    /// </summary>
    [Serializable()]
    public class DesktopUserNotSignedOnException : Exception {
        /// <summary>
        /// Gets or sets the factory.
        /// </summary>
        public CommunicationFactory Factory { get; set; }

        /// <summary>
        /// Initializes a new instance of the DesktopUserNotSignedOnException class with default properties.
        /// </summary>
        public DesktopUserNotSignedOnException() {
        }

        /// <summary>
        /// Initializes a new instance of the DesktopUserNotSignedOnException class, referencing
        /// its message string.
        /// </summary>
        /// <param name="message">The message that explains the reason for the exception.</param>
        public DesktopUserNotSignedOnException(string message)
            : base(message) {
        }

        /// <summary>
        /// Initializes a new instance of the DesktopUserNotSignedOnException class, referencing
        /// its message string.
        /// </summary>
        /// <param name="message">The message that explains the reason for the exception.</param>
        /// <param name="factory">The factory for the container that is not signed on.</param>
        public DesktopUserNotSignedOnException(string message, CommunicationFactory factory)
            : base(message) {
            // Factory stays null when one of the constructors without a factory is used, so
            // handlers must check it before use.
            this.Factory = factory;
        }

        /// <summary>
        /// Initializes a new instance of the DesktopUserNotSignedOnException class, referencing
        /// its message string, and the inner exception which is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that explains the reason for the exception.</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        public DesktopUserNotSignedOnException(string message, Exception inner)
            : base(message, inner) {
        }

        /// <summary>
        /// Initializes a new instance of the DesktopUserNotSignedOnException class, referencing
        /// its message string, and the inner exception which is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that explains the reason for the exception.</param>
        /// <param name="factory">The factory for the container that is not signed on.</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        public DesktopUserNotSignedOnException(string message, CommunicationFactory factory, Exception inner)
            : base(message, inner) {
            // Same as the two-argument form, but the inner exception is also kept for the cause
            // chain.
            this.Factory = factory;
        }

        /// <summary>
        /// Initializes a new instance of the DesktopUserNotSignedOnException class
        /// with serialized data.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo
        /// that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext
        /// that contains contextual information about the source or destination.</param>
        protected DesktopUserNotSignedOnException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) {
        }
    }
}
