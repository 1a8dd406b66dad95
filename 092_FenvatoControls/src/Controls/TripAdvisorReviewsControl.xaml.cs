/*
 * Code-behind that only loads the control's XAML-defined content through InitializeComponent.
 */
using System.Windows.Controls;


namespace Fenvato.Controls.Controls
{
    /// <summary>
    /// Interaction logic for TripAdvisorReviewsControl.xaml
    /// </summary>
    public partial class TripAdvisorReviewsControl : UserControl
    {
        public TripAdvisorReviewsControl()
        {
            InitializeComponent();
        }
    }
}
