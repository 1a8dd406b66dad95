/*
 * Declares a serializable exception with no members of its own; every constructor delegates
 * straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvato.TravelData
{
    [Serializable]
    public class SharedServicesException : Exception
    {
        public SharedServicesException()
        {
        }

        public SharedServicesException(string message): base(message)
        {
        }

        public SharedServicesException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Used when a serialized instance is rebuilt.
        /// </summary>
        protected SharedServicesException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
