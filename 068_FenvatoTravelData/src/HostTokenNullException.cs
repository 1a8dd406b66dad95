/*
 * Declares a serializable exception with no extra data; each of its four constructors hands its
 * arguments directly to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvato.TravelData
{
    [Serializable]
    public class HostTokenNullException : Exception
    {
        public HostTokenNullException()
        {
        }

        public HostTokenNullException(string message)
            : base(message)
        {
        }

        public HostTokenNullException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Needed so that a serialized instance can be read back.
        /// </summary>
        protected HostTokenNullException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        {
        }
    }
}
