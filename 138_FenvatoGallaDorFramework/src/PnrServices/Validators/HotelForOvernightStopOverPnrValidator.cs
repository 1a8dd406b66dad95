/*
 * Fails when any stopover of 24 hours or more between two air segments has no hotel in the
 * stopover city. The hotel must start on or after the arrival date and on or before the onward
 * departure date. With no air segments, or no such stopover, the check passes.
 */
using System.Linq;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.Validators
{
    internal sealed class HotelForOvernightStopOverPnrValidator : IPnrValidator
    {
        public string CommandText
        {
            get { return "NO HOTEL WITH OVERNIGHT STOPOVER"; }
        }

        public bool Validate(BookingFile booking)
        {
            for (int i = 0; i < booking.AirSegments.Count; i++)
            {
                var segment1 = booking.AirSegments[i];
                // j starts at i, so a segment is paired only with itself and the segments listed
                // after it.
                for (int j = i; j < booking.AirSegments.Count; j++)
                {
                    var segment2 = booking.AirSegments[j];
                    // A leg back to the first segment's origin is not a stopover; for example, A
                    // to B followed by B to A is skipped.
                    if (segment1.Origin.Code == segment2.Destination.Code) continue;
                    if (!segment1.Destination.Code.Equals(segment2.Origin.Code)) continue;
                    // For example, arriving at 20:00 and leaving 26 hours later counts as a
                    // stopover, while leaving 23 hours later does not.
                    if (!(segment2.StartDateTime.Subtract(segment1.EndDateTime).TotalHours >= 24)) continue;
                    // Every qualifying stopover must pass: there must be a hotel at
                    // that city starting between the arrival date and the onward departure date.
                    if (!booking.HotelSegments.Where(h => h.PropertyLocation.Code.Equals(segment2.Origin.Code)).ToList().Any(hotel => hotel.StartDateTime.Date >= segment1.EndDateTime.Date && hotel.StartDateTime.Date <= segment2.StartDateTime.Date)) return false;
                }
            }

            return true;
        }
    }
}
