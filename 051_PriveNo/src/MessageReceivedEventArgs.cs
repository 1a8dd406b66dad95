using System;

namespace PriveNo
{
    /// <summary>
    /// Holds a message (or a status) received from the host, as passed in the MessageReceived and
    /// StatusReceived events. The payload is bytes Offset to Offset + Length of GetData(). The
    /// connection disposes the args once the handlers return, which drops the data.
    /// </summary>
    public class MessageReceivedEventArgs : EventArgs, IDisposable
    {
        private byte[] data;
        private readonly long offset;
        private readonly long length;
        private readonly StatusType status;

        internal MessageReceivedEventArgs(ClientInterface clientInterfaceArg, TerminalConnection terminalArg, byte[] dataArg, long offsetArg, long lengthArg, StatusType statusArg)
        {
            data = dataArg;
            offset = offsetArg;
            length = lengthArg;
            status = statusArg;
        }

        public long Offset { get { return offset; } }

        public long Length { get { return length; } }

        public StatusType Status { get { return status; } }

        public byte[] GetData() { return data; }

        public void Dispose()
        {
            data = null;
        }
    }
}
