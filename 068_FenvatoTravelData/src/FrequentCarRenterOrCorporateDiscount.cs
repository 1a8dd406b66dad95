namespace Fenvato.TravelData {
    /// <summary>
    /// Represents a frequent car renter/corporate discount number for a vendor.
    /// </summary>
    public sealed class FrequentCarRenterOrCorporateDiscount {
        /// <summary>
        /// Initializes a new instance of the FrequentCarRenterOrCorporateDiscount class.
        /// </summary>
        public FrequentCarRenterOrCorporateDiscount() {
        }

        /// <summary>
        /// Gets or sets the vendor that this Frequent Renter/Corporate Discount Number is associated with.
        /// </summary>
        public CarRentalVendor Vendor { get; set; }

        /// <summary>
        /// Gets or sets the Frequent Renter/Corporate Discount Number.
        /// </summary>
        public string CardNumber { get; set; }

        /// <summary>
        /// Gets or sets the Corporate Discount Number.
        /// </summary>
        public string CorporateDiscountNumber { get; set; }

        /// <summary>
        /// Gets or sets the Promotional code.
        /// </summary>
        public string PromotionalCode { get; set; }

        /// <summary>
        /// Gets or sets the Tour number.
        /// </summary>
        public string TourNumber { get; set; }
    }
}
