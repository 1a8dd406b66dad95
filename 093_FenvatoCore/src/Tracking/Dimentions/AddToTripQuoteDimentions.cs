/*
 * Holds the hotel chain and code, rate plan type and success flag reported for an
 * add-to-trip-quote event.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    public class AddToTripQuoteDimentions : ICustomDimentions
    {
        public string HotelChain { get; set; }

        public string HotelCode { get; set; }

        public string RatePlanType { get; set; }

        public bool IsSuccess { get; set; }
    }
}
