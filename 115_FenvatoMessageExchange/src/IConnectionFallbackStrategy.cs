/*
 * Contract for reacting to listener port changes and listening failures, and for producing an int
 * from a client endpoint.
 */
namespace Fenvato.MessageExchange
{
  public interface IConnectionFallbackStrategy
  {
    void ListenerPortChanged(int newPort);
    void FailedToStartListening();
    int TryToUpdateClientPort(TcpSocketEndpointElement endpoint);
  }
}
