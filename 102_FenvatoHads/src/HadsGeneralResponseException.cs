/*
 * Exception type carrying only a caller-supplied message, marked serializable.
 */
namespace Fenvato.Hads
{
    using System;

    [Serializable]
    public class HadsGeneralResponseException : Exception
    {
        /// <summary>
        /// The message passes unchanged to the Exception base.
        /// </summary>
        public HadsGeneralResponseException(string message) : base(message)
        {
        }
    }
}
