/*
 * Holds the booking values an agency profile supplies, and IsEmpty tells whether any of them is
 * set.
 */
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// What the agency's profile fills into a booking: card, special information, loyalty and
    /// corporate numbers, special print and booking source.
    /// </summary>
    public class BookingPreferences : IBookingPreferences
    {
        public BookingPreferences()
        {
        }

        /// <summary>
        /// Leaves CreditCardShouldBeMasked false and SpecialPrint and BookingSource null; set them
        /// afterwards if they are needed.
        /// </summary>
        public BookingPreferences(ICreditCardDetails creditCard, string specialInformation, string frequentGuestNumber,
            string frequentTravellerNumber, string corporateDiscountNumber)
        {
            CreditCard = creditCard;
            SpecialInformation = specialInformation;
            FrequentGuestNumber = frequentGuestNumber;
            FrequentTravellerNumber = frequentTravellerNumber;
            CorporateDiscountNumber = corporateDiscountNumber;
        }

        public string SpecialInformation { get; set; }
        public ICreditCardDetails CreditCard { get; set; }
        public bool CreditCardShouldBeMasked { get; set; }
        public string FrequentGuestNumber { get; set; }
        public string FrequentTravellerNumber { get; set; }
        public string CorporateDiscountNumber { get; set; }
        public string SpecialPrint { get; set; }
        public string BookingSource { get; set; }

        /// <summary>
        /// True when no preference is filled in.
        /// </summary>
        public bool IsEmpty()
        {
            // Strings count as empty when they are null, empty or whitespace only. The card counts
            // as filled as soon as an object is assigned, whatever it holds.
            // CreditCardShouldBeMasked is not checked, so a masking flag alone still leaves the
            // preferences empty.
            return CreditCard == null &&
                   string.IsNullOrWhiteSpace(SpecialInformation) &&
                   string.IsNullOrWhiteSpace(FrequentGuestNumber) &&
                   string.IsNullOrWhiteSpace(FrequentTravellerNumber) &&
                   string.IsNullOrWhiteSpace(CorporateDiscountNumber) &&
                   string.IsNullOrWhiteSpace(SpecialPrint) &&
                   string.IsNullOrWhiteSpace(BookingSource);
        }
    }
}
