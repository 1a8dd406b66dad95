using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Tests.Smartpoint;
using Xunit;

namespace Fenvato.Tests.Smartpanel
{
    /// <summary>
    /// The smart panel's air search and rail tabs are plug-ins: the host container finds them in
    /// its plug-ins folder and starts them. (What they then do, adding their tab to the panel and
    /// answering its commands, runs on the panel's WPF views.)
    /// </summary>
    public class PanelTabPluginsTests
    {
        [Theory]
        [InlineData("Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.dll", "Fenvato Smartpoint Smartpanel core tab for Air Search")]
        [InlineData("0105.00.Smartpanel.Rail.dll", "Fenvato Smartpoint Smartpanel Plus tab for Rail.")]
        public void A_panel_tab_plugin_in_the_plugins_folder_is_started(string assemblyFile, string description)
        {
            string folder = SmartpointProgram.NewPluginsFolderWith(assemblyFile);
            var container = new HostContainerClass();

            // The tabs have a marketplace Id and no licence here.
            using (SmartpointProgram.MarketplaceOff())
            {
                container.LoadPlugins(folder);
            }

            HostPlugin plugin = SmartpointProgram.LoadedFrom(container, folder);
            Assert.Equal(description, plugin.Description);
            Assert.Equal("Fenvato", plugin.Company);
        }
    }
}
