/*
 * Message payload carrying a single AgencyCurrency string value.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class WsCurrentAgencyCurrencyResponseMessage
    {
        public string AgencyCurrency { get; set; }
    }
}
