/*
 * Reports that TripAdvisor reviews arrived for a hotel, with its name, TripAdvisor property id and
 * review count; only Count can change after construction.
 */
namespace Fenvato.Controls.Events.ViewModelEvents
{
    public class TripAdvisorReviewsReceived
    {
        public TripAdvisorReviewsReceived(string hotelName, string tripAdvisorPropertyId, int count)
        {
            HotelName = hotelName;
            TripAdvisorPropertyId = tripAdvisorPropertyId;
            Count = count;
        }

        public string HotelName { get; private set; }

        public string TripAdvisorPropertyId { get; private set; }

        public int Count { get; set; }
    }
}
