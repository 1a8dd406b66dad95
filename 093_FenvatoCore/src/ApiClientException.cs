/*
 * Declares a serializable Exception subclass with no members of its own; each constructor only
 * forwards its message, inner exception or serialization data to the Exception base.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvato.Core
{
    [Serializable]
    public class ApiClientException : Exception
    {
        public ApiClientException()
        { }

        public ApiClientException(string message) : base(message)
        { }

        public ApiClientException(string message, Exception innerException)
                    : base(message, innerException)
        { }

        protected ApiClientException(SerializationInfo info, StreamingContext context)
                    : base(info, context)
        { }
    }
}
