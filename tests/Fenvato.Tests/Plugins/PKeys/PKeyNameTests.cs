using System.Windows.Input;
using Fenvato.Smartpoint.Plugins.PKeys;
using Xunit;

namespace Fenvato.Tests.Plugins.PKeys
{
    // The PKeys plug-in binds each key by the function key its name reads as; the default keys'
    // names ("PFn", "%n", "^n", "#CtrlFn") are read with the editor's ("Fn", "SFn", "cSFn", "cFn").
    public class PKeyNameTests
    {
        [Fact]
        public void The_default_key_names_read_as_their_function_keys()
        {
            Assert.Equal((Key.F2, ModifierKeys.None), Read("PF2"));
            Assert.Equal((Key.F7, ModifierKeys.Shift), Read("%7"));
            Assert.Equal((Key.F12, ModifierKeys.Control | ModifierKeys.Shift), Read("^12"));
            Assert.Equal((Key.F1, ModifierKeys.Control), Read("#CtrlF1"));
            Assert.Equal((Key.F5, ModifierKeys.Control | ModifierKeys.Shift), Read("cSF5"));
        }

        private static (Key, ModifierKeys) Read(string name)
        {
            Assert.True(new PKey { Name = name }.ReadKey(out Key key, out ModifierKeys modifiers));
            return (key, modifiers);
        }
    }
}
