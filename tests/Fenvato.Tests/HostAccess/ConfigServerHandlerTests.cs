/*
 * Drives the internal config server handler through reflection against a local UDP socket. The
 * handler sends its request to the socket, and the test answers the sender's endpoint with a
 * hand-built configuration reply. The handler must then raise ConfigReceived with the client id
 * parsed from that reply. The event handler stores the args and sets a reset event that the test
 * waits on.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;

namespace Fenvato.Tests.HostAccess
{
    public class ConfigServerHandlerTests
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private readonly ManualResetEvent received = new ManualResetEvent(false);
        private EventArgs configuration;

        private void OnConfigReceived(object sender, EventArgs e)
        {
            configuration = e;
            received.Set();
        }

        /// <summary>
        /// A configuration reply as the config server sends it: reply type, the cookie at 0xEC and
        /// the client id option (tag, two length bytes, id) followed by the end marker.
        /// </summary>
        private static byte[] ConfigurationReply(string clientId)
        {
            // Unset bytes stay zero; for CLIENT1 the id fills 0xF3 to 0xF9 and the end marker
            // lands at 0xFA, well inside the 300 bytes.
            byte[] reply = new byte[300];
            reply[0] = 0x02;
            new byte[] { 0x63, 0x72, 0x54, 0x63 }.CopyTo(reply, 0xEC);
            reply[0xF0] = 0x0C;
            reply[0xF2] = (byte)clientId.Length;
            Encoding.ASCII.GetBytes(clientId).CopyTo(reply, 0xF3);
            reply[0xF3 + clientId.Length] = 0xFF;
            return reply;
        }

        [Fact]
        public void A_configuration_reply_over_udp_raises_config_received_with_the_parsed_configuration()
        {
            Type handlerType = typeof(Fenvato.HostAccess.HostAccess).Assembly.GetType("Fenvato.HostAccess.ConfigServer.ConfigServerHandler");
            object handler = Activator.CreateInstance(handlerType, new object[] { "TEST", string.Empty });
            EventInfo configReceived = handlerType.GetEvent("ConfigReceived");
            configReceived.AddEventHandler(handler, Delegate.CreateDelegate(configReceived.EventHandlerType, this, GetType().GetMethod("OnConfigReceived", Members)));

            using (var server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                server.Client.ReceiveTimeout = 5000;
                // The handler is pointed at the socket's own endpoint, so its request reaches
                // server.Receive, which also yields the client address to reply to.
                handlerType.GetMethod("GetConfigurationAsync").Invoke(handler, new object[] { "CLIENT1", string.Empty, (IPEndPoint)server.Client.LocalEndPoint, 5000 });
                IPEndPoint client = null;
                server.Receive(ref client);
                byte[] reply = ConfigurationReply("CLIENT1");
                server.Send(reply, reply.Length, client);

                Assert.True(received.WaitOne(5000));
            }

            // The event args and their Config type are reachable only by reflection, so both
            // properties are read by name.
            object config = configuration.GetType().GetProperty("Config", Members).GetValue(configuration);
            Assert.Equal("CLIENT1", config.GetType().GetProperty("ClientId").GetValue(config));
        }
    }
}
