/*
 * Payload carrying a native window handle and a UserSignedOut flag.
 */
using System;

namespace Fenvato.MessageExchange.MessageTypes
{
    public class TmcGuiHasBeenStartedMessage
    {
        public IntPtr MainWindowHandle { get; set; }
        public bool UserSignedOut { get; set; }
    }
}
