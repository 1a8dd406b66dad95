using Fenvato.Smartpoint.Controls.TcpIpSettings.Models;
using Xunit;

namespace Fenvato.Tests.Smartpoint
{
    /// <summary>
    /// The TCP/IP connection list (ConnectionConfigurationViewModel): an edit works on a clone of
    /// the connection (ConnectionConfigurationModel.Clone), so that a cancelled edit leaves the
    /// listed connection as it was.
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
    }
}
