namespace Fenvato.TravelData.Domain
{
    /// <summary>
    /// Value to select the path for the booking
    /// </summary>
    public enum BookingPath
    {
        /// <summary>
        /// Booking path to be determined based on a mixture of other criteria
        /// </summary>
        Mixed,

        /// <summary>
        /// Booking path for the booking should be SOA
        /// </summary>
        Soa,

        /// <summary>
        /// Booking path for the booking should be TAS
        /// </summary>
        Tas,

        /// <summary>
        /// Booking path for the booking should be PostBook
        /// </summary>
        PostBook,
        /// <summary>
        /// Used internally as an out of order value.
        /// </summary>
        None
    }
}
