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
            // With zero hotel segments the check passes without looking at confirmation
            // numbers.
            if (booking.HotelSegments.Count() < 1) return true;
            return booking.HotelSegments.All(segment => !string.IsNullOrEmpty(segment.ConfirmationNumber));
        }
    }
}
