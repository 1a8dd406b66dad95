using System.Windows.Controls;

namespace Fenvato.Controls.Views
{
  /// <summary>
  /// Interaction logic for TripAdvisorReviewsView.xaml
  /// </summary>
  public partial class TripAdvisorReviewsView : UserControl
  {
    /// <summary>
    /// Builds the visual tree from TripAdvisorReviewsView.xaml; the view holds no code-behind
    /// logic.
    /// </summary>
    public TripAdvisorReviewsView()
    {
      InitializeComponent();
    }
  }
}
