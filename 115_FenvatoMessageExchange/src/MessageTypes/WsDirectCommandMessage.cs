/*
 * Request and response pair carrying a command string and the response text returned for it.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
  public class WsDirectCommandRequestMessage
  {
    public string Command { get; set; }
  } 

  public class WsDirectCommandResponseMessage
  {
    public string Response { get; set; }
  }
}
