using System.Globalization;
using System.Reflection;
using System.Resources;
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
        // The program's own resource manager cannot be made here (its resources are hidden in
        // this tree); this one gives every name a fixed value, as the plug-in loading tests do.
        private sealed class KeyResources : ResourceManager
        {
            public override string GetString(string name, CultureInfo culture)
            {
                return "CalculatorExecutedKey";
            }
        }

        [Fact]
        public void Once_loaded_the_calculator_enables_the_hosts_calculator_command()
        {
            FieldInfo resources = typeof(SmartpointResources).GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static);
            if (resources.GetValue(null) == null)
            {
                resources.SetValue(null, new KeyResources());
            }

            string folder = SmartpointProgram.NewPluginsFolderWith("Fenvato.Smartpoint.Calculator.dll");
            var container = new HostContainerClass();

            container.LoadPlugins(folder);

            SmartpointProgram.LoadedFrom(container, folder);
            Assert.Contains(SmartpointResources.PLUGIN_EXECUTED_CALCULATOR, container.GetAllKeysFromGeneralStorage());
        }
    }
}
