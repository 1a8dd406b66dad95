using System.Windows.Controls;

namespace Fenvato.Controls.Views
{
  /// <summary>
  /// Interaction logic for TripQuotesView.xaml
  /// </summary>
  public partial class TripQuotesView : UserControl
  {
    /// <summary>
    /// Only loads TripQuotesView.xaml; quotes are shown through markup bindings.
    /// </summary>
    public TripQuotesView()
    {
      InitializeComponent();
    }
  }
}
