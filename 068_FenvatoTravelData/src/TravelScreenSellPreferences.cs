namespace Fenvato.TravelData
{
    /// <summary>
    /// Defines socket travel screen sell preferences.
    /// </summary>
    public sealed class TravelScreenSellPreferences
    {
        /// <summary>
        /// Gets the credit card.
        /// </summary>
        public CreditCard CreditCard { get; internal set; }

        /// <summary>
        /// Gets the rate code.
        /// </summary>
        public string RateCode { get; internal set; }

        /// <summary>
        /// Gets the corporate discount number.
        /// </summary>
        public string CorporateDiscountNumber { get; internal set; }

        /// <summary>
        /// Gets special information.
        /// </summary>
        public string SpecialInformation { get; internal set; }

        /// <summary>
        /// Gets the special equipment code.
        /// </summary>
        public string SpecialEquipment { get; internal set; }

        /// <summary>
        /// Gets the hotel frequent guest account
        /// </summary>
        public FrequentHotelGuest FrequentGuestAccount { get; internal set; }

        /// <summary>
        /// Gets the car frequent renter account
        /// </summary>
        public FrequentCarRenterOrCorporateDiscount FrequentCarRenterAccount { get; internal set; }

        /// <summary>
        /// Gets the frequent flyer account
        /// </summary>
        public FrequentFlyer FrequentFlyerAccount { get; internal set; }
    }
}
