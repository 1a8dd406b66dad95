/*
 * Request and response pair for the current PCC and agent sign-in; the request carries no data.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
  public class WsCurrentPccAndSignInRequestMessage
  {
  }

  public class WsCurrentPccAndSignInResponseMessage {
    public string CurrentPcc { get; set; }
    public string CurrectAgentSignIn { get; set; }
  }
}
