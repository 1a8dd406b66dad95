/*
 * Passes when the booking has at least one vendor locator.
 */
using System.Linq;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.Validators
{
    internal sealed class VendorLocatorPnrValidator : IPnrValidator
    {
        public string CommandText
        {
            get { return "VENDOR LOCATOR"; }
        }

        public bool Validate(BookingFile booking)
        {
            return booking.VendorLocators.Any();
        }
    }
}
