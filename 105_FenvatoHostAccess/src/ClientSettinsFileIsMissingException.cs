/*
 * Declares a serializable exception with the usual constructors: none, a message, a message with
 * an inner exception, and serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvato.HostAccess
{
    [Serializable]
    public class ClientSettinsFileIsMissingException : Exception
    {
        public ClientSettinsFileIsMissingException()
        {
        }

        public ClientSettinsFileIsMissingException(string message) : base(message)
        {
        }

        public ClientSettinsFileIsMissingException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data, which the Serializable attribute relies on.
        /// </summary>
        protected ClientSettinsFileIsMissingException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
