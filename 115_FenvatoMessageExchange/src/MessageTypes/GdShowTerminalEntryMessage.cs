/*
 * Message payload that adds a terminal entry string to the inherited window id.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class GdShowTerminalEntryMessage : GdTerminalEntryBaseMessage
    {
        public string TerminalEntry { get; set; }
    }
}
