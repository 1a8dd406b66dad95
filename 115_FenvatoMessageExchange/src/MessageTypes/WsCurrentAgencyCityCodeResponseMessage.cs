/*
 * Message payload carrying a single AgencyCityCode string value.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class WsCurrentAgencyCityCodeResponseMessage
    {
        public string AgencyCityCode { get; set; }
    }
}
