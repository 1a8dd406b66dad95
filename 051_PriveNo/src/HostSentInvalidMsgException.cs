using System;

namespace PriveNo
{
    /// <summary>
    /// Raised (through ClientInterface's error event) when the host sends a message whose header,
    /// structure or type is not valid.
    /// </summary>
    [Serializable]
    public class HostSentInvalidMsgException : ApplicationException
    {
        public HostSentInvalidMsgException(string message) :
            base(message)
        {
        }
    }
}
