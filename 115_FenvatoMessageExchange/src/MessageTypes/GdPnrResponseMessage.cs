/*
 * Message payload carrying a single Pnr string value.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class GdPnrResponseMessage
    {
        public string Pnr { get; set; }
    }
}
