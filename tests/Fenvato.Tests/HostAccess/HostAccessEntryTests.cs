/*
 * Runs the public HostAccess class and its internal connectivity manager against a local
 * reservation host object that records the terminals that connect and the entries it receives. A
 * connection file written per test points connection TEST at that host's port, with client id
 * CLIENT1 and one access provider, 00ABC1. The ini path given to the constructor names a file that
 * does not exist. The tests cover an entry going through and coming back as response XML, a
 * refused non-entry element, a connection file without Root_Section, and a reconnect after a
 * disconnect.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using Fenvato.TravelData.HostAccess;
using ReservationHost;
using Xunit;

namespace Fenvato.Tests.HostAccess
{
    public class HostAccessEntryTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "hostaccess-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Its Port is written into the connection file, and its Terminals and Entries lists are
        /// what the tests assert on; Dispose releases it before the folder is removed.
        /// </summary>
        private readonly ReservationHostStandIn host = new ReservationHostStandIn();

        public HostAccessEntryTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            host.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The connection file that points connection TEST at the stand-in host on 127.0.0.1.
        /// </summary>
        private string WriteConnectionFile()
        {
            string path = Path.Combine(folder, "HostAccess.xml");
            // The single access provider 00ABC1 is the terminal the tests expect the host to
            // record on each connect.
            File.WriteAllText(path,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<Root_Section><MainSection>TEST</MainSection><Connections_List><Connection_1>" +
                "<DataLink_ConnectionName>TEST</DataLink_ConnectionName>" +
                "<DataLink_HAVClientId>CLIENT1</DataLink_HAVClientId>" +
                "<DataLink_PrimaryIPC>127.0.0.1</DataLink_PrimaryIPC>" +
                "<DataLink_IPCPort>" + host.Port + "</DataLink_IPCPort>" +
                "<DataLink_BootpGetConfiguration>no</DataLink_BootpGetConfiguration>" +
                "<DataLink_NumberAccessProviderList>1</DataLink_NumberAccessProviderList>" +
                "<DataLink_AccessProviderList1>00ABC1</DataLink_AccessProviderList1>" +
                "</Connection_1></Connections_List></Root_Section>");
            return path;
        }

        [Fact]
        public void An_entry_is_sent_through_the_connection_and_its_answer_becomes_the_response_xml()
        {
            var hostAccess = new Fenvato.HostAccess.HostAccess(Path.Combine(folder, "missing.ini"), WriteConnectionFile());

            hostAccess.MakeEntry("<entry>*ABC123</entry>", 20);

            Assert.Equal(new[] { "00ABC1" }, host.Terminals);
            Assert.Equal(new[] { "*ABC123" }, host.Entries);
            var response = new XmlDocument();
            response.LoadXml(hostAccess.ResponseXML);
            XmlNode line = response.SelectSingleNode("/RESPONSE/LINE[@INDEX='1']");
            Assert.NotNull(line);
            Assert.Equal("*ABC123", line.InnerText);
        }

        [Fact]
        public void An_entry_that_is_not_an_entry_element_is_refused_before_anything_is_sent()
        {
            var hostAccess = new Fenvato.HostAccess.HostAccess(Path.Combine(folder, "missing.ini"), WriteConnectionFile());

            Assert.Throws<HostAccessException>(() => hostAccess.MakeEntry("<command>*ABC123</command>", 20));
            // Entries is still empty, so the element name is checked before the connection sends
            // anything.
            Assert.Empty(host.Entries);
        }

        [Fact]
        public void A_connection_file_without_its_root_section_is_reported_as_holding_no_connections()
        {
            string path = Path.Combine(folder, "HostAccess.xml");
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?><Other_Section />");

            Assert.Throws<Fenvato.HostAccess.HostAccessNoConnectionsException>(() => new Fenvato.HostAccess.HostAccess(Path.Combine(folder, "missing.ini"), path));
        }

        [Fact]
        public void A_connection_manager_that_was_disconnected_learns_of_its_next_connect()
        {
            const BindingFlags members = BindingFlags.Instance | BindingFlags.NonPublic;
            Type managerType = typeof(Fenvato.HostAccess.HostAccess).Assembly.GetType("Fenvato.HostAccess.TerminalModule.TEConnectivityManager");
            object manager = Activator.CreateInstance(managerType, members, null,
                new object[] { Fenvato.HostAccess.Enumerations.GdsHost.APOLLO, Fenvato.HostAccess.Enumerations.GdsEnvironment.UNKNOWN }, null);
            managerType.GetField("ConnectionName", members).SetValue(manager, "TEST");
            FieldInfo connected = managerType.GetField("Connected", members);
            object[] connect = { "00ABC1", "CLIENT1", string.Empty, string.Empty, "127.0.0.1", host.Port.ToString() };
            // Connect runs asynchronously, so Connected is polled for up to five seconds rather
            // than read once.
            Func<bool> waitForConnected = () => SpinWait.SpinUntil(() => (bool)connected.GetValue(manager), 5000);

            managerType.GetMethod("ConnectToHostAsync", members).Invoke(manager, connect);
            Assert.True(waitForConnected());
            managerType.GetMethod("DisconnectFromHostAsync", members).Invoke(manager, null);
            // Disconnect must clear Connected at once, since it is read here without waiting; the
            // second connect then has to set it again.
            Assert.False((bool)connected.GetValue(manager));
            managerType.GetMethod("ConnectToHostAsync", members).Invoke(manager, connect);

            Assert.True(waitForConnected());
            // One connect per call, so the host records terminal 00ABC1 twice.
            Assert.Equal(new[] { "00ABC1", "00ABC1" }, host.Terminals);
            managerType.GetMethod("DisconnectFromHostAsync", members).Invoke(manager, null);
        }
    }
}
