/*
 * Empty payload type; subscribers match it by type name alone.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class WsCurrentAgencyCityCodeRequestMessage
    {
    }
}
