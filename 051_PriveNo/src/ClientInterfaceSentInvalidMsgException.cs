using System;

namespace PriveNo
{
    /// <summary>
    /// The exception is thrown when an invalid message is sent
    /// from the client's Client Interface.
    /// </summary>
    [Serializable]
    public class ClientInterfaceSentInvalidMsgException : ApplicationException
    {
        /// <summary>
        /// Calls the base class constructor without any parameters
        /// </summary>
        public ClientInterfaceSentInvalidMsgException()
        {
        }

        /// <summary>
        /// Calls the base class with the error message
        /// parameter that informs the user what went wrong.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        public ClientInterfaceSentInvalidMsgException(string message) :
            base(message)
        {
        }

        /// <summary>
        /// Calls the base class with the error message and inner exception
        /// parameter that informs the user what went wrong.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="inner">The <see cref="Exception"/> that is the cause of the current Exception. If the innerException parameter is not a null reference, the current Exception is raised in a catch block that handles the inner exception.</param>
        public ClientInterfaceSentInvalidMsgException(string message, Exception inner) :
            base(message, inner)
        {
        }

        /// <summary>
        /// Used when deserializing the exception instance.  
        /// Calls the base class to deserialize it.
        /// </summary>
        /// <param name="SerialInfo">Holds all the serialized items.</param>
        /// <param name="StreamContext">Describes the source and destination of a given 
        /// serialized stream.</param>
        protected ClientInterfaceSentInvalidMsgException(System.Runtime.Serialization.SerializationInfo SerialInfo,
            System.Runtime.Serialization.StreamingContext StreamContext) : base(SerialInfo, StreamContext)
        {
        }
    }
}
