/*
 * Message wrapping a single search command as text.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
  public class WsSearchMessage
  {
    public string SearchCommand { get; set; } 
  }
}
