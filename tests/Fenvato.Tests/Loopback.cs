using System.Net;
using System.Net.Sockets;

namespace Fenvato.Tests
{
    /// <summary>The loopback stand-ins' HTTP listeners, each on a port free when it starts.</summary>
    internal static class Loopback
    {
        /// <summary>A started listener at <paramref name="url"/>: http://127.0.0.1:(a free port)<paramref name="path"/>.</summary>
        internal static HttpListener Listen(string path, out string url)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            url = "http://127.0.0.1:" + port + path;
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            return listener;
        }
    }
}
