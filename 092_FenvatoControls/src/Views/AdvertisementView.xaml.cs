using System.Windows.Controls;

namespace Fenvato.Controls.Views
{
  /// <summary>
  /// Interaction logic for AdvertisementView.xaml
  /// </summary>
  public partial class AdvertisementView : UserControl
  {
    /// <summary>
    /// Only loads AdvertisementView.xaml; there is no code-behind logic.
    /// </summary>
    public AdvertisementView()
    {
      InitializeComponent();
    }
  }
}
