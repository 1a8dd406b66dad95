using System.Linq;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.Validators
{
    internal class HotelSegmentPnrValidator: IPnrValidator
    {
        public string CommandText
        {
            get { return "HOTEL SEGMENT"; }
        }

        public bool Validate(BookingFile booking)
        {
            // With zero or one hotel segment the check passes without looking at confirmation
            // numbers.
            if (booking.HotelSegments.Count() <= 1) return true;
            return booking.HotelSegments.All(segment => !segment.ConfirmationNumber.Equals(string.Empty));
        }
    }
}
