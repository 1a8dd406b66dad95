using System.Windows.Controls;


namespace Fenvato.Common.Controls.AncillaryServices.Views
{
  /// <summary>
  /// Interaction logic for SegmentDetailsView.xaml
  /// </summary>
  public partial class SegmentDetailsView : UserControl
  {
    /// <summary>
    /// InitializeComponent must run first; it loads the XAML and creates the named elements.
    /// </summary>
    public SegmentDetailsView()
    {
      InitializeComponent();
    }
  }
}
