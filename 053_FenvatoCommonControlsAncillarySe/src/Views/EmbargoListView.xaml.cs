using System.Windows.Controls;


namespace Fenvato.Common.Controls.AncillaryServices.Views
{
  /// <summary>
  /// Interaction logic for EmbargoListView.xaml
  /// </summary>
  public partial class EmbargoListView : UserControl
  {
    /// <summary>
    /// InitializeComponent must run first; it loads the XAML and creates the named elements.
    /// </summary>
    public EmbargoListView()
    {
      InitializeComponent();
    }
  }
}
