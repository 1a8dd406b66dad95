/*
 * Declares a serializable exception type with no members of its own; each constructor forwards its
 * message, inner exception or serialized data straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvato.TravelData
{
    [Serializable]
    public class AutomaticUpdateFailedException : Exception
    {
        public AutomaticUpdateFailedException()
        {
        }
        
        public AutomaticUpdateFailedException(string message)
            : base(message)
        {
        }
        
        public AutomaticUpdateFailedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        
        /// <summary>
        /// Rebuilds an instance from serialized data, which the Serializable attribute relies on
        /// when the exception is deserialized.
        /// </summary>
        protected AutomaticUpdateFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
