using System.Windows.Controls;

namespace Fenvato.Common.Controls.AncillaryServices.Views
{
  /// <summary>
  /// Interaction logic for AncillaryTallyView.xaml
  /// </summary>
  public partial class AncillaryTallyView : UserControl
  {
    /// <summary>
    /// InitializeComponent must run first; it loads the XAML and creates the named elements.
    /// </summary>
    public AncillaryTallyView()
    {
      InitializeComponent();
    }
  }
}
