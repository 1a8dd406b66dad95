using System;
using System.IO;
using System.Net.Sockets;
using System.Security.Principal;

namespace PriveNo
{
    internal enum SendMsgType : int
    {
        SocketSpecific,
        CpuSpecific
    };

    [Flags]
    public enum FormattingTypes : int
    {
        None = 0x0000,

        Binary = 0x0040,	// Message should be passed as-is (on or off)
        Compressed = 0x0080,    // Message is compressed (on or off)

        /// <summary>
        /// This equals Binary | Compressed (0x40 | 0x80 = 0xC0), so a flag test for either bit also
        /// matches it.
        /// </summary>
        SocketMessage = 0x00C0      // A message to be passed between client processes
    };

    /// <summary>
    /// The members take 0 to 4 in declared order, so reordering them changes their values.
    /// </summary>
    internal enum SocketState : byte
    {
        Stopped = 0,
        Connected,
        Authorizing,
        Connecting,
        Disconnecting,
    };

    public delegate void ErrorEventHandler(Object sender, System.IO.ErrorEventArgs e);

    public delegate void MessageReceivedEventHandler(Object sender, MessageReceivedEventArgs e);

    public delegate void MessageSendingEventHandler(Object sender, MessageSendingEventArgs e);

    public delegate void MessageSentEventHandler(Object sender, MessageSentEventArgs e);
}
