/*
 * Empty payload type; subscribers react to its type name only.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class TmcGuiWorldspanCloseMessage
    {
    }
}
