/*
 * Declares a serializable exception that adds a settable ErrorCode string to the usual message and
 * inner-exception constructors. Its serialization override writes only what Exception itself
 * stores.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Fenvato.TravelData
{
    [Serializable]
    public class TransactionInProgressException : Exception
    {
        /// <summary>
        /// Host returned error code for retry.
        /// </summary>
        public string ErrorCode { get; set; }

        public TransactionInProgressException()
        {
        }

        public TransactionInProgressException(string message)
            : base(message)
        {
        }

        public TransactionInProgressException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected TransactionInProgressException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Callers must hold serialization-formatter permission before the data is written; the
        /// body then defers entirely to Exception.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
