/*
 * Empty message payload; subscribers match it by its type alone.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class GdPnrRequestMessage
    {
    }
}
