// Stand-in for MahApps.Metro.Controls.MetroWindow (MahApps.Metro), which no registry here serves.
// A plain WPF window: the product only uses it as the root of a XAML window.
using System.Windows;

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
