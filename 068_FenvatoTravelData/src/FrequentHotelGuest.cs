namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a frequent hotel guest number for a hotel chain.
    /// </summary>
    public sealed class FrequentHotelGuest
    {
        /// <summary>
        /// Initializes a new instance of the FrequentHotelGuest class.
        /// </summary>
        public FrequentHotelGuest()
        {
        }

        /// <summary>
        /// Gets or sets the vendor that this Frequent Guest Number is associated with.
        /// </summary>
        public HotelVendor Vendor { get; set; }

        /// <summary>
        /// Gets or sets the Frequent Guest Number.
        /// </summary>
        public string GuestNumber { get; set; }
    }
}
