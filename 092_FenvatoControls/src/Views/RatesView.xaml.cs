using System.Windows.Controls;

namespace Fenvato.Controls.Views
{
  /// <summary>
  /// Interaction logic for RatesView.xaml
  /// </summary>
  public partial class RatesView : UserControl
  {
    /// <summary>
    /// Only loads RatesView.xaml; behaviour lives in the markup and its bindings.
    /// </summary>
    public RatesView()
    {
      InitializeComponent();
    }
  }
}
