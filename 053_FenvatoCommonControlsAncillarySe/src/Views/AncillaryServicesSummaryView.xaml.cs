/*
 * Code-behind for a WPF user control whose constructor only loads the layout defined in its XAML.
 */
using Fenvato.Common.Controls.AncillaryServices.Annotations;
using System.Windows.Controls;

namespace Fenvato.Common.Controls.AncillaryServices.Views
{
  /// <summary>
  /// Interaction logic for AncillaryServicesSummaryView.xaml
  /// </summary>
  public partial class AncillaryServicesSummaryView : UserControl
  {
    public AncillaryServicesSummaryView()
    {
      InitializeComponent();
    }
  }
}
