/*
 * Code-behind for a WPF user control; its constructor does nothing beyond loading the XAML-defined
 * layout.
 */
using Fenvato.Common.Controls.AncillaryServices.Annotations;
using System.Windows.Controls;


namespace Fenvato.Common.Controls.AncillaryServices.Views
{
  /// <summary>
  /// Interaction logic for FrequentFlyerDetailsView.xaml
  /// </summary>
  public partial class FrequentFlyerDetailsView : UserControl
  {
    public FrequentFlyerDetailsView()
    {
      InitializeComponent();
    }
  }
}
