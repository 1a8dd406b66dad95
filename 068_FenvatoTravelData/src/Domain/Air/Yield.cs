/*
 * Pairs an amount with a booking traveler reference; the setters are internal to this assembly.
 */
using Fenvato.TravelData.Domain.Common;

namespace Fenvato.TravelData.Domain.Air
{
    public class Yield
    {
        public Amount Amount { get; internal set; }

        public string BookingTravelerReference { get; internal set; }
    }
}
