/*
 * Exception type whose four constructors only forward their arguments to Exception; the protected
 * SerializationInfo constructor, together with [Serializable], lets runtime serialization restore
 * instances.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvato.DataServices.Hub
{
    [Serializable]
    public class SearchSessionException : Exception
    {
        public SearchSessionException()
        {
        }

        public SearchSessionException(string message)
            : base(message)
        {
        }

        public SearchSessionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected SearchSessionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
