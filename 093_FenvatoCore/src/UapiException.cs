/*
 * Declares a serializable Exception subclass with no added members; its constructors only pass
 * message, inner exception or serialization data to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvato.Core
{
    [Serializable]
    public class UapiException : Exception
    {
        public UapiException()
        { }

        public UapiException(string message)
            : base(message)
        { }

        public UapiException(string message, Exception innerException)
                    : base(message, innerException)
        { }

        protected UapiException(SerializationInfo info, StreamingContext context)
                    : base(info, context)
        { }
    }
}
