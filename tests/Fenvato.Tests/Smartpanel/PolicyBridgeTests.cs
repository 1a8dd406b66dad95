using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Fenvato.Smartpoint.Plugins.Smartpanel.Interfaces;
using Fenvato.Tests.Smartpoint;
using Xunit;

namespace Fenvato.Tests.Smartpanel
{
    /// <summary>
    /// The smart panel core (121) finds its policy bridge with MEF in the PolicyBridge folder beside
    /// the program; the bridge's build (125) ships it there.
    /// </summary>
    public class PolicyBridgeTests
    {
        [Fact]
        public void The_smart_panel_policy_bridge_is_in_the_folder_the_core_reads()
        {
            var container = new CompositionContainer(new DirectoryCatalog(SmartpointProgram.OutputFolder("PolicyBridge")));
            var owners = container.GetExports<IPolicyBridge, Dictionary<string, object>>().Select(b => (string)b.Metadata["BridgeOwner"]);
            Assert.Equal(new[] { "SmartPanelPlus" }, owners);
        }
    }
}
