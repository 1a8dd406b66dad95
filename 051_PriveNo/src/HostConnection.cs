/*
 * Declares enums for data encodings, host and session status codes and terminal message codes,
 * plus a delegate for status events.
 */
using System;

using System.Text;

namespace PriveNo
{
    public enum DataType : int
    {
        Ascii = 1,
        Ebcdic = 2,
        Binary = 3,
        NorthWestAscii = 4
    }
    public enum StatusType : uint
    {
        WS_HOST_RESPONSE = 1,
        WS_HOST_DOWN = 6,
        WS_HOST_UP = 7,
        WS_SESSION_DOWN = 8,
        WS_SESSION_UP = 10,
        WS_SESSION_CLOSED = 12,
        WS_SESSION_SNITCH = 14,
    }

    public enum TerminalMessageType : uint
    {
        Undefined = 0x00000000,
        /// <summary>
        /// Each code occupies the upper 16 bits, rising by 0x00010000, leaving the low bits for
        /// flags such as bit 0.
        /// </summary>
        OSI_CHALLENGE = 0x00010000,
        OSI_CHALLENGERESP = 0x00020000,
        OSI_ACCEPT = 0x00030000,
        OSI_REJECT = 0x00040000,
        OSI_CLOSE = 0x00050000,
        OSI_DATA = 0x00060000,
        // This is OSI_DATA | (1 << 0)
        OSI_DATA2 = 0x00060001
    }

    public delegate void StatusReceivedEventHandler(Object sender, MessageReceivedEventArgs e);
}
