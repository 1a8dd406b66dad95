using System;

namespace PriveNo
{
    /// <summary>
    /// Passed in the TerminalDisconnected and TerminalDisposed events: why the host ended the
    /// session (the OSI_CLOSE or OSI_REJECT it sent; Undefined when the host sent none).
    /// </summary>
    public class TerminalDisconnectEventArgs : EventArgs
    {
        private readonly TerminalMessageType rejectReason;

        internal TerminalDisconnectEventArgs(string gatewayName, TerminalMessageType reason)
        {
            rejectReason = reason;
        }

        public TerminalMessageType RejectReason { get { return rejectReason; } }
    }
}
