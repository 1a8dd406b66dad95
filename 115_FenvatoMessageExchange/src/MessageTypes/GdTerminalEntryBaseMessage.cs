/*
 * Base payload supplying the WindowId property shared by several message types.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class GdTerminalEntryBaseMessage
    {
        public int WindowId { get; set; }
    }
}
