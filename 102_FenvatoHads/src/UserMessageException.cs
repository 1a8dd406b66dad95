using System;

namespace Fenvato.Hads
{
    /// <summary>
    /// Indicates that error will be shown to user
    /// </summary>
    [Serializable]
    public class UserMessageException : HadsClientException
    {
        /// <summary>
        /// Its message is meant for display to the user, so it should be readable.
        /// </summary>
        public UserMessageException(string message)
            : base(message)
        {
        }

        public UserMessageException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
