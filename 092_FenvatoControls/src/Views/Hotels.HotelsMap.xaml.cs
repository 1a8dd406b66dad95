using System.Windows.Controls;

namespace Fenvato.Controls.Views
{
  /// <summary>
  /// Interaction logic for HotelsMap.xaml
  /// </summary>
  public partial class HotelsMap : UserControl
  {
    /// <summary>
    /// Only loads HotelsMap.xaml; map content is driven by markup bindings.
    /// </summary>
    public HotelsMap()
    {
      InitializeComponent();
    }
  }
}
