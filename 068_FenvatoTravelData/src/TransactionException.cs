/*
 * Declares a serializable exception carrying only a message and an optional inner exception, each
 * constructor delegating directly to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvato.TravelData
{
    [Serializable]
    public class TransactionException : Exception
    {
        public TransactionException()
        {
        }

        public TransactionException(string message)
            : base(message)
        {
        }

        public TransactionException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data.
        /// </summary>
        protected TransactionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
