/*
 * Announces a hotel-search reset, with the next search type (null if unknown) and an optional
 * hotel for a nearby search; it is not an IControlEvent.
 */
using Fenvato.Controls.Models;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Events
{
    public class HotelsSearchResetEvent
    {
        public HotelsSearchResetEvent(SearchTypes? upcomingSearchType, HotelInfoDisplayModel nearbySearchHotel = null)
        {
            NearbySearchHotel = nearbySearchHotel;
            UpcomingSearchType = upcomingSearchType;
        }

        public HotelInfoDisplayModel NearbySearchHotel { get; private set; }

        public SearchTypes? UpcomingSearchType { get; private set; }
    }
}
