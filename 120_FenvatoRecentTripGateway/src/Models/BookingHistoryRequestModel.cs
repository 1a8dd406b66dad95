namespace Fenvato.RecentTripGateway.Models.BookingHistory
{
    /// <summary>
    /// The request of a traveller's booking history: the agency (PCC) and the traveller's
    /// account records (MAR, BAR, PAR).
    /// </summary>
    public class BookingHistoryRequestModel : BaseRecentTripRequestModel
    {
    }
}
