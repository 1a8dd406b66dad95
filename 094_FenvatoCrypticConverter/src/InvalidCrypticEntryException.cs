/*
 * Defines the exception type used for invalid cryptic entries. It takes an optional message and
 * inner exception, and [Serializable] lets the runtime formatter rebuild instances.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvato.CrypticConverter
{
    [Serializable]
    public class InvalidCrypticEntryException : System.Exception
    {
        public InvalidCrypticEntryException()
            : base()
        { }

        public InvalidCrypticEntryException(string message)
            : base(message)
        { }

        public InvalidCrypticEntryException(string message, Exception inner)
            : base (message, inner)
        { }

        /// <summary>
        /// The runtime calls this when deserializing, so a subclass that adds state must restore it
        /// here.
        /// </summary>
        protected InvalidCrypticEntryException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
