/*
 * Payload with no fields of its own beyond the inherited window id.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class TmcGuiHasBeenClosedMessage : GdTerminalEntryBaseMessage
    {
    }
}
