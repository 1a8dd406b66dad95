using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Fenvato.Smartpoint.Controls.TcpIpSettings.Models;
using Fenvato.Smartpoint.Controls.TcpIpSettings.ViewModels;
using Xunit;

namespace Fenvato.Tests.Smartpoint
{
    /// <summary>
    /// The TCP/IP connection list (ConnectionConfigurationViewModel): an edit works on a clone of
    /// the connection (ConnectionConfigurationModel.Clone), so that a cancelled edit leaves the
    /// listed connection as it was. A saved connection goes to data/WsConfig/HostAccess.xml of the
    /// local application data folder (under Mono: XDG_DATA_HOME), written once the dialog closes.
    /// </summary>
    public class ConnectionConfigurationTests
    {
        [Fact]
        public void Changing_an_octet_of_the_clone_leaves_the_original_address()
        {
            var original = new ConnectionConfigurationModel { PrimaryIPCS = new IpClass("10.1.2.3"), SecondaryIPCS = new IpClass("10.1.2.4") };

            var clone = (ConnectionConfigurationModel)original.Clone();
            clone.PrimaryIPCS.IpcsPart4 = 9;
            clone.SecondaryIPCS.IpcsPart4 = 9;

            Assert.Equal("10.1.2.3", original.PrimaryIPCS.ToString());
            Assert.Equal("10.1.2.4", original.SecondaryIPCS.ToString());
            Assert.Equal("10.1.2.9", clone.PrimaryIPCS.ToString());
        }

        [Fact]
        public void The_first_connection_is_saved_when_the_connections_file_does_not_exist_yet()
        {
            string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "data", "WsConfig"));
            string saved = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            try
            {
                var first = new ConnectionConfigurationModel { Name = "FIRST", DefaultConnection = true };
                typeof(ConnectionConfigurationViewModel).GetMethod("SaveConnections", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(new ConnectionConfigurationViewModel(), new object[] { ConnectionConfigurationEditViewModel.EditWindowActions.NewConnection, first, string.Empty });

                Assert.True(new ConnectionConfigurationViewModel().ConnectionList.Single().DefaultConnection);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", saved);
                Directory.Delete(home, true);
            }
        }
    }
}
