namespace Fenvato.RecentTripGateway.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// The booking history shown by <see cref="RecentTripGateway.ShowBookingHistory"/>; its data
    /// context is a <see cref="ViewModels.RecentTripsMainViewModel"/>.
    /// </summary>
    public partial class RecentTripsMainView : UserControl
    {
        public RecentTripsMainView()
        {
            this.InitializeComponent();
        }
    }
}
