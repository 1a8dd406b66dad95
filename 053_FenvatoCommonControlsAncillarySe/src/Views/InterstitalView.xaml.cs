using System.Windows.Controls;


namespace Fenvato.Common.Controls.AncillaryServices.Views
{
  /// <summary>
  /// Interaction logic for InterstitalView.xaml
  /// </summary>
  public partial class InterstitalView : UserControl
  {
    /// <summary>
    /// InitializeComponent must run first; it loads the XAML and creates the named elements.
    /// </summary>
    public InterstitalView()
    {
      InitializeComponent();
    }
  }
}
