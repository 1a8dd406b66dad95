using System;

namespace Fenvato.Hads
{
    /// <summary>
    /// Exception for internal client errors in HADS library
    /// </summary>
    [Serializable]
    public class HadsClientException : Exception
    {
        /// <summary>
        /// Base type for this library's errors. Catching it also catches the user-message and
        /// session-context errors.
        /// </summary>
        public HadsClientException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public HadsClientException(string message) : base(message)
        {
        }
    }
}
