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
            // With zero car segments the check passes without looking at confirmation
            // numbers.
            if (booking.CarRentalSegments.Count() < 1) return true;
            return booking.CarRentalSegments.All(segment => !string.IsNullOrEmpty(segment.ConfirmationNumber));
        }
    }
}
