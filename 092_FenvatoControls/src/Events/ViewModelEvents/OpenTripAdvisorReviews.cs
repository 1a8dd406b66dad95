/*
 * Asks for TripAdvisor reviews of a hotel, carrying its identifier, display name and TripAdvisor
 * property id. Name and id are fixed after construction, while HotelIdentifier keeps a public
 * setter.
 */
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    public class OpenTripAdvisorReviews
    {
        public OpenTripAdvisorReviews(IHotelIdentifier hotelIdentifier, string hotelName, string tripAdvisorPropertyId)
        {
            HotelIdentifier = hotelIdentifier;
            HotelName = hotelName;
            TripAdvisorPropertyId = tripAdvisorPropertyId;
        }

        public string HotelName { get; private set; }

        public string TripAdvisorPropertyId { get; private set; }

        public IHotelIdentifier HotelIdentifier { get; set; }
    }
}
