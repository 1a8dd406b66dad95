/*
 * Walks the hotels in order, looking for a flight into the hotel's city. The first hotel that has
 * such a flight decides the result. It passes only if a car pickup at that flight's destination
 * starts at landing or within three hours after it. When no hotel has such a flight the check
 * passes.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.Validators
{
    internal sealed class HotelAndCarContinuityPnrValidator : IPnrValidator
    {
        public string CommandText
        {
            get { return "CAR AND HOTEL"; }
        }

        public bool Validate(BookingFile booking)
        {
            foreach (HotelSegment hotel in booking.HotelSegments)
            {
                // Needs the flight end date to be no later than the hotel start date and at most
                // one day before it.
                List<AirSegment> airSegments = booking.AirSegments.Where(air => air.Destination.Code.Equals(hotel.PropertyLocation.Code) && air.EndDateTime.Date <= hotel.StartDateTime.Date && air.EndDateTime.AddDays(1) >= hotel.StartDateTime.Date).ToList();
                if (airSegments.Any())
                {
                    // Only the first matching flight is used; for example, a landing at 10:00
                    // needs a car starting between 10:00 and 13:00.
                    AirSegment airSegment = airSegments[0];
                    List<CarRentalSegment> carSegments = booking.CarRentalSegments.Where(car => car.Location.Code.Equals(airSegment.Destination.Code) && car.StartDateTime >= airSegment.EndDateTime && car.StartDateTime.AddHours(-3) <= airSegment.EndDateTime).ToList();
                    return carSegments.Any();
                }
            }

            return true;
        }
    }
}
