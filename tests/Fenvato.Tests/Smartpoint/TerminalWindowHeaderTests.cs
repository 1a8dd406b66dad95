using System.Linq;
using Fenvato.Smartpoint.Helpers.UI;
using Mono.Cecil;
using Xunit;

namespace Fenvato.Tests.Smartpoint
{
    /// <summary>
    /// A terminal window's header shows the current PCC of its terminal control
    /// (UIHelper.AddControlsToHeaderNewSmartTerminalWindow binds a text to the control under the
    /// path BindingSourceNames.CURRENT_PCC). The control is a WPF type, so its properties are read
    /// from the program's metadata.
    /// </summary>
    public class TerminalWindowHeaderTests
    {
        [Fact]
        public void The_header_binds_the_current_pcc_under_a_property_the_terminal_control_has()
        {
            string program = typeof(Fenvato.Smartpoint.Properties.Resources).Assembly.Location;
            using (ModuleDefinition module = ModuleDefinition.ReadModule(program))
            {
                TypeDefinition terminalControl = module.GetType("Fenvato.Smartpoint.Controls.SmartpointUserControl");

                Assert.Contains(BindingSourceNames.CURRENT_PCC, terminalControl.Properties.Where(p => p.GetMethod != null && p.GetMethod.IsPublic).Select(p => p.Name));
            }
        }
    }
}
