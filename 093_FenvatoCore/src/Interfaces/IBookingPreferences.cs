/*
 * Stored booking defaults such as card, loyalty numbers, corporate discount, special print and
 * booking source. It also carries a masking flag for the card and an IsEmpty check.
 */
namespace Fenvato.Core.Interfaces
{
    public interface IBookingPreferences
    {
        string SpecialInformation { get; set; }
        ICreditCardDetails CreditCard { get; set; }
        bool CreditCardShouldBeMasked { get; set; }
        string FrequentGuestNumber { get; set; }
        string FrequentTravellerNumber { get; set; }
        string CorporateDiscountNumber { get; set; }
        string SpecialPrint { get; set; }
        string BookingSource { get; set; }
        bool IsEmpty();
    }
}
