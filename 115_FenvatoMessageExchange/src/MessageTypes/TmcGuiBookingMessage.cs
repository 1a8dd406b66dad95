/*
 * Message payload carrying a success text, without the window id base.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class TmcGuiBookingMessage
    {
        public string SuccessMessage { get; set; }
    }
}
