using System.Windows;
using System.Windows.Controls;
using Fenvato.Controls.Controls;

namespace Fenvato.Controls.Views
{
  /// <summary>
  /// Interaction logic for TerminalView.xaml
  /// </summary>
  public partial class TerminalView : UserControl
  {
    /// <summary>
    /// Only loads TerminalView.xaml; the terminal behaviour sits in the markup and its controls.
    /// </summary>
    public TerminalView()
    {
      InitializeComponent();
    }
  }
}
