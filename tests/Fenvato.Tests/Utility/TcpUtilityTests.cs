/*
 * Checks that TcpUtility treats a port held by a live loopback listener as taken:
 * CheckLocalTcpPort reports false for it, and asking GetFreeTcpPorts for three ports starting
 * there still yields three, none of them that port.
 */
using System.Net;
using System.Net.Sockets;
using Fenvato.Utility;
using Xunit;

namespace Fenvato.Tests.Utility
{
    public class TcpUtilityTests
    {
        [Fact]
        public void Free_ports_skip_a_port_that_is_listening()
        {
            var busy = new TcpListener(IPAddress.Loopback, 0);
            busy.Start();
            try
            {
                var port = ((IPEndPoint)busy.LocalEndpoint).Port;

                Assert.False(TcpUtility.CheckLocalTcpPort(port));
                Assert.DoesNotContain(port, TcpUtility.GetFreeTcpPorts(port, 3));
                Assert.Equal(3, TcpUtility.GetFreeTcpPorts(port, 3).Count);
            }
            finally
            {
                busy.Stop();
            }
        }
    }
}
