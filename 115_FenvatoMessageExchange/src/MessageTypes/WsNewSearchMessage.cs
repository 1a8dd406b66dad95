/*
 * Empty payload type; its arrival is the whole message.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class WsNewSearchMessage
    {
    }
}
