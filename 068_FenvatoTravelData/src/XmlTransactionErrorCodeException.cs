using System;
using System.Runtime.Serialization;

namespace Fenvato.TravelData
{
    /// <summary>
    /// An error returned when executing a command on the Universal API.
    /// </summary>
    [Serializable]
    public class XmlTransactionErrorCodeException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlTransactionErrorCodeException"/> class.
        /// </summary>
        public XmlTransactionErrorCodeException() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlTransactionErrorCodeException"/> class.
        /// </summary>
        public XmlTransactionErrorCodeException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlTransactionErrorCodeException"/> class.
        /// </summary>
        public XmlTransactionErrorCodeException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlTransactionErrorCodeException"/> class.
        /// </summary>
        protected XmlTransactionErrorCodeException(
          SerializationInfo info,
          StreamingContext context) : base(info, context) { }
    }
}
