/*
 * Message payload that adds a success text to the inherited window id.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class GdBookingMessage : GdTerminalEntryBaseMessage
    {
        public string SuccessMessage { get; set; }
    }
}
