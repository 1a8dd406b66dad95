namespace Fenvato.RecentTripGateway.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TravellerStatisticsView.xaml.
    /// </summary>
    public partial class TravellerStatisticsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TravellerStatisticsView" /> class.
        /// </summary>
        public TravellerStatisticsView()
        {
            // Must run before anything touches the named elements declared in the XAML.
            this.InitializeComponent();
        }
    }
}
