/*
 * Carries no data, so only its type conveys anything to a receiver.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
  public class WsShellClosingMessage
  {
  }
}
