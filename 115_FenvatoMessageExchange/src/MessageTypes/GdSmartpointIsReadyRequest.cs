/*
 * Empty message payload; delivery of the type is the whole message.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class GdSmartpointIsReadyRequest
    {
    }
}
