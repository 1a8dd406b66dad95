// Stand-in for Telerik UI for WPF (Docking). The product imports this namespace but uses none of
// its types, so it holds nothing public.
namespace Telerik.Windows.Controls.Docking
{
    internal static class DockingNamespace
    {
    }
}
