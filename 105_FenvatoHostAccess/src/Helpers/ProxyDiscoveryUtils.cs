using System.Linq;
using System.Net;

namespace Fenvato.HostAccess.Helpers
{
    /// <summary>
    /// Looks up the SSL proxy servers published under a discovery name.
    /// </summary>
    internal static class ProxyDiscoveryUtils
    {
        /// <summary>
        /// Returns "address:443" for every IPv4 address the discovery name resolves to, or an
        /// empty list when it does not resolve.
        /// </summary>
        internal static string[] DiscoverProxyServer(string discoveryName)
        {
            try
            {
                return Dns.GetHostAddresses(discoveryName)
                    .Where(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    .Select(a => a + ":" + Constants.SSLTunnelProtocolHandlerPort)
                    .ToArray();
            }
            catch (System.Net.Sockets.SocketException)
            {
                return new string[0];
            }
        }
    }
}
