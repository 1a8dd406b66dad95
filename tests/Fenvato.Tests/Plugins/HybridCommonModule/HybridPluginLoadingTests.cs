using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Tests.Smartpoint;
using Xunit;

namespace Fenvato.Tests.Plugins.HybridCommonModule
{
    /// <summary>
    /// The hybrid common module (part 073) as the program loads it from its plug-ins folder. Its
    /// terminal entries (#EMBEDDED-BROWSER-ON and -OFF) answer in the terminal window, so they are
    /// not run here.
    /// </summary>
    public class HybridPluginLoadingTests
    {
        [Fact]
        public void The_module_in_the_plugins_folder_is_found_created_and_started_by_the_host()
        {
            string folder = SmartpointProgram.NewPluginsFolderWith("Fenvato.Smartpoint.HybridCommonModule.dll");
            var container = new HostContainerClass();

            // The module has a marketplace Id and no licence here.
            using (SmartpointProgram.MarketplaceOff())
            {
                container.LoadPlugins(folder);
            }

            HostPlugin plugin = SmartpointProgram.LoadedFrom(container, folder);
            Assert.Equal("Hybrid Common Module", plugin.Description);
            Assert.Equal("Smartpoint Desktop Team", plugin.Developer);
        }
    }
}
