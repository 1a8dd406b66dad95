/*
 * Message payload pairing a terminal entry string with the inherited window id.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class GdTerminalEntryMessage : GdTerminalEntryBaseMessage
    {
        public string TerminalEntry { get; set; }
    }
}
