/*
 * Message payload carrying a single Command string value.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class WsBookingRequestMessage
    {
        public string Command { get; set; }
    }
}
