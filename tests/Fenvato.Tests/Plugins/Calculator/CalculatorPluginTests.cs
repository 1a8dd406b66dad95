using Fenvato.Smartpoint.Helpers;
using Fenvato.Tests.Smartpoint;
using Xunit;
using SmartpointResources = Fenvato.Smartpoint.Properties.Resources;

namespace Fenvato.Tests.Plugins.Calculator
{
    // The host enables its Calculator command (Alt key and menu) only when the calculator has
    // put its key (the program's PLUGIN_EXECUTED_CALCULATOR resource) in the general storage.
    public class CalculatorPluginTests
    {
        [Fact]
        public void Once_loaded_the_calculator_enables_the_hosts_calculator_command()
        {
            string folder = SmartpointProgram.NewPluginsFolderWith("Fenvato.Smartpoint.Calculator.dll");
            var container = new HostContainerClass();

            container.LoadPlugins(folder);

            SmartpointProgram.LoadedFrom(container, folder);
            Assert.Contains(SmartpointResources.PLUGIN_EXECUTED_CALCULATOR, container.GetAllKeysFromGeneralStorage());
        }
    }
}
