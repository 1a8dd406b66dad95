/*
 * Booking result carrying a success flag with separate error and success message texts.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
  public class WsBookingResponseMessage
  {
    public bool IsSuccess { get; set; }
    public string ErrorMessage { get; set; }
    public string SuccessMessage { get; set; }
  }
}
