using System.Windows.Controls;

namespace Fenvato.Controls.Views
{
  /// <summary>
  /// Interaction logic for TravelerInformationView.xaml
  /// </summary>
  public partial class TravelerInformationView : UserControl
  {
    /// <summary>
    /// Only loads TravelerInformationView.xaml; traveler fields are bound in markup.
    /// </summary>
    public TravelerInformationView()
    {
      InitializeComponent();
    }
  }
}
