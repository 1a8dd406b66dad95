/*
 * Empty payload type with no fields, routed by type name only.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class WsCurrentAgencyCurrencyRequestMessage
    {
    }
}
