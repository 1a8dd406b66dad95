// Stand-in for Microsoft.Windows.Shell.WindowChrome (WPF Shell Integration Library), which no
// registry here serves. The product only creates one to keep the assembly loaded for its window
// styles, so this holds nothing more than the type.
using System.Windows;

namespace Microsoft.Windows.Shell
{
    public class WindowChrome : Freezable
    {
        protected override Freezable CreateInstanceCore()
        {
            return new WindowChrome();
        }
    }
}
