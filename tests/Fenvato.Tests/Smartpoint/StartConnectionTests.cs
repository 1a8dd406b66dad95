using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Fenvato.Smartpoint.Instrumentation;
using Fenvato.TravelData.Factory;
using XmlSelectService;
using Xunit;

namespace Fenvato.Tests.Smartpoint
{
    /// <summary>
    /// What the program's start needs of this machine (README): the desktop's connections file in
    /// the local app-data folder, which the start reads for the desktop's default connection
    /// (XMLConnectionsFile through host access), and the host web services connection the terminal
    /// window opens on (the default of ConnectionTypes.xml), whose first call asks the host for the
    /// session's current office, then the entries typed there. The program's own Connection holds
    /// WPF types, so the factory it makes for that connection is used here.
    /// </summary>
    public class StartConnectionTests
    {
        [Fact]
        public void The_desktop_connections_file_names_its_default_and_the_default_connection_reads_the_office_from_the_host_stand_in()
        {
            string stubs = Path.Combine(SmartpointProgram.OutputFolder(string.Empty), "..", "..", "..", "stubs");
            var hostAccess = new Fenvato.HostAccess.HostAccess(Path.Combine(stubs, "ReservationHost", "HostAccess.ini"), Path.Combine(stubs, "ReservationHost", "HostAccess.xml"));
            Assert.Contains(hostAccess.GetDefaultConnection(), hostAccess.GetConnectionNames());

            XElement connection = XDocument.Load(SmartpointProgram.OutputFolder("ConnectionTypes.xml")).Descendants("Connection").Single(c => (string)c.Attribute("IsDefault") == "true");
            using (var host = new XmlSelectServiceStandIn())
            {
                host.HoldAnswers(Path.Combine(stubs, "XmlSelectService", "sample"));
                var factory = new ElsavanWebServicesFactory((string)connection.Element("hostAccessProfile"), (string)connection.Element("userName"), (string)connection.Element("password"), new Uri(host.Url));

                Assert.Equal("7XK1", factory.GetSessionInformation().ActiveArea.AgentPcc);
                // An entry typed in the terminal comes back whole, with the host's prompt after it.
                Assert.Equal(new[] { ">*R", ">" }, factory.SendTerminalCommand("*R"));
            }
        }

        [Fact]
        public void The_grid_connection_list_gives_each_connections_client_id_and_office()
        {
            var list = new XmlDocument();
            list.LoadXml("<List xmlns='urn:grid'><Connections><Connection><ConnectionID>Host</ConnectionID><ID>C1</ID><UsePcc>1</UsePcc><PCC>7XK1</PCC></Connection></Connections></List>");
            typeof(ConnectionsFileReader).GetField("XmlDocument", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, list);

            object item = ((IEnumerable)typeof(ConnectionsFileReader).GetMethod("GetConnections", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null)).Cast<object>().Single();
            Assert.Equal("C1", item.GetType().GetProperty("ClientId").GetValue(item));
            Assert.Equal("7XK1", item.GetType().GetProperty("Gtid").GetValue(item));
        }
    }
}
