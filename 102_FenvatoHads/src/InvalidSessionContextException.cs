using System;

namespace Fenvato.Hads
{
    /// <summary>
    /// This exception is being thrown when on the BE the wrong session context has been discovered.
    /// </summary>
    [Serializable]
    public class InvalidSessionContextException : HadsClientException
    {
        /// <summary>
        /// Thrown when the back end reports a wrong session context.
        /// </summary>
        public InvalidSessionContextException(string message) : base(message)
        {
        }
    }
}
