using System.Linq;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.Validators
{
    internal sealed class CarSegmentPnrValidator : IPnrValidator
    {
        public string CommandText
        {
            get { return "CAR SEGMENT CONFIRMATION"; }
        }

        public bool Validate(BookingFile booking)
        {
            // With zero or one car segment the check passes without looking at confirmation
            // numbers.
            if (booking.CarRentalSegments.Count() <= 1) return true;
            // Compares against the empty string, so a segment whose confirmation number is null
            // throws here rather than failing.
            return booking.CarRentalSegments.All(segment => !segment.ConfirmationNumber.Equals(string.Empty));
        }
    }
}
