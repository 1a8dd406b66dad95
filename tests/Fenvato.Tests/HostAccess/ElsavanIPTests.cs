/*
 * Connects the internal ElsavanIP plugin, created through its non-public constructor, to a local
 * TCP listener that acts as the host. The test writes two chunks with a pause between them and
 * expects DataReceived once per chunk with exactly those bytes. The handler collects the data
 * under a lock, since it runs off the test thread, and signals an auto-reset event that the test
 * waits on after each write.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;

namespace Fenvato.Tests.HostAccess
{
    public class ElsavanIPTests
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private readonly List<byte[]> received = new List<byte[]>();
        private readonly AutoResetEvent arrived = new AutoResetEvent(false);

        private void OnDataReceived(object sender, EventArgs e)
        {
            lock (received)
            {
                received.Add((byte[])e.GetType().GetProperty("Data", Members).GetValue(e));
            }

            arrived.Set();
        }

        [Fact]
        public void In_udp_mode_each_chunk_is_delivered_when_no_more_data_follows_it()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                Type pluginType = typeof(Fenvato.HostAccess.HostAccess).Assembly.GetType("Fenvato.HostAccess.ElsavanIP.ElsavanIP");
                object plugin = Activator.CreateInstance(pluginType, Members, null, new object[] { true, "TEST" }, null);
                EventInfo dataReceived = pluginType.GetEvent("DataReceived");
                dataReceived.AddEventHandler(plugin, Delegate.CreateDelegate(dataReceived.EventHandlerType, this, GetType().GetMethod("OnDataReceived", Members)));
                pluginType.GetMethod("ConnectToServer").Invoke(plugin, new object[] { string.Empty, (IPEndPoint)listener.LocalEndpoint, string.Empty, string.Empty });

                // Blocks until the plugin's ConnectToServer call has opened its connection to the
                // listener.
                using (TcpClient host = listener.AcceptTcpClient())
                {
                    // The reads after each chunk end on the link's receive timeout, shortened
                    // from its 10 seconds to keep the test short.
                    object tunnel = pluginType.GetField("tunnel", Members).GetValue(plugin);
                    ((TcpClient)tunnel.GetType().BaseType.GetField("client", Members).GetValue(tunnel)).ReceiveTimeout = 200;
                    NetworkStream stream = host.GetStream();

                    stream.Write(new byte[] { 1, 2, 3 }, 0, 3);
                    Assert.True(arrived.WaitOne(5000));
                    // The auto-reset event cleared itself on the first wait, so this wait passes
                    // only on a second delivery; a single merged 1-to-5 chunk would fail the list
                    // check below.
                    stream.Write(new byte[] { 4, 5 }, 0, 2);
                    Assert.True(arrived.WaitOne(5000));
                }

                // Disconnecting first ends the plugin's connection before the collected chunks are
                // compared.
                pluginType.GetMethod("DisconnectFromServer").Invoke(plugin, null);
                Assert.Equal(new[] { new byte[] { 1, 2, 3 }, new byte[] { 4, 5 } }, received);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
