/*
 * Passes when there are no air segments, or when seat allocations number at least air segments
 * times adult and child passengers. Other passenger types are not counted; for example, 2 segments
 * and 2 adults need 4 seats.
 */
using System.Linq;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.Validators
{
    internal sealed class SeatPreferencePnrValidator : IPnrValidator
    {
        public string CommandText
        {
            get { return "SEAT PREF"; }
        }

        public bool Validate(BookingFile booking)
        {
            if (!booking.AirSegments.Any()) return true;
            int noOfPassengers = booking.Passengers.Count(j => j.PassengerType == PassengerType.Adult || j.PassengerType == PassengerType.Child );
            int noOfAirSegments = booking.AirSegments.Count * noOfPassengers;
            int noOfSeats = booking.SeatAllocations.Count();
            return noOfSeats >= noOfAirSegments;
        }
    }
}
