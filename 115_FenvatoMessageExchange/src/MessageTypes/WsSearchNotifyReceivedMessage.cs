/*
 * Message payload carrying an error flag and a text message.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class WsSearchNotifyReceivedMessage
    {
        public bool HasError { get; set; }
        public string Message { get; set; }
    }
}
