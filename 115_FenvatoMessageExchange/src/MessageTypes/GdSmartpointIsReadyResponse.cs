/*
 * Message payload reporting a single IsReady flag.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class GdSmartpointIsReadyResponse
    {
        public bool IsReady { get; set; }
    }
}
