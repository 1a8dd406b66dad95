/*
 * Lists the four kinds of host a message bus participant can be.
 */
using System.Net.NetworkInformation;

namespace Fenvato.MessageExchange
{
  public enum MessageBusHost
  {
    GdListener,
    TmcGui,
    WorldSpan,
    TmcGuiWorldSpan
  }
}
