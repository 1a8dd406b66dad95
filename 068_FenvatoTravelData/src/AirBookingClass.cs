using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a booking class.
    /// </summary>
    public sealed class AirBookingClass
    {
        /// <summary>
        /// The booking class (i.e. Y, QQ, S1, P, F) per carrier.
        /// </summary>
        public string BookingClass { get; internal set; }

        /// <summary>
        /// The Numeric Availability element allows for availability counts up to a max of 99
        /// (0099Nnn). This element applies when IATA or Airline host schemes have availability
        /// counts exceeding the highest ClassOfService item defined for the carrier in the
        /// CarrierPreference.MaxAvailability map.
        /// </summary>
        public int? NumericAvailability { get; internal set; }

        /// <summary>
        /// The availability count for the class of service.
        /// </summary>
        public ClassAvailability ClassAvailability { get; internal set; }

        /// <summary>
        /// Original availability response character provided by the host Airline inventory system to
        /// Fenvato
        /// </summary>
        public string NativeAvailabilityResponseCode { get; internal set; }

        /// <summary>
        /// A True value indicates that the marketing airline code noted in conjunction with the
        /// availability item also serves as the Codeshare account owner for inventory control in
        /// Airline Host system (i.e. the Availability Response for such a flight can be read at
        /// carrier level only).
        /// </summary>
        public bool IsAchCarrierAssociated { get; internal set; }

        /// <summary>
        /// Returns a human-readable representation of the class.
        /// </summary>
        /// <returns>A human-readable representation of the class.</returns>
        public override string ToString()
        {
            // This returns BookingClass unchanged, which may be null when the class has not been
            // set.
            return BookingClass;
        }
    }
}
