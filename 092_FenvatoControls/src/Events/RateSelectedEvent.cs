/*
 * Names a chosen rate plan for one hotel as an IControlEvent; the constructor takes the rate plan
 * first, then the hotel.
 */
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Events
{
    public class RateSelectedEvent : IControlEvent
    {
        public RateSelectedEvent(string ratePlan, IHotelIdentifier hotelId)
        {
            HotelId = hotelId;
            RatePlan = ratePlan;
        }

        public string RatePlan { get; private set; }
        public IHotelIdentifier HotelId { get; private set; }
    }
}
