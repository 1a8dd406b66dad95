namespace Fenvato.TravelData
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Customer exception - For Host connection time out
    /// </summary>
    [Serializable]
    public class SharedServicesTimeOutException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SharedServicesTimeOutException"/> class.
        /// </summary>
        public SharedServicesTimeOutException() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SharedServicesTimeOutException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public SharedServicesTimeOutException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SharedServicesTimeOutException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public SharedServicesTimeOutException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SharedServicesTimeOutException"/> class.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected SharedServicesTimeOutException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
