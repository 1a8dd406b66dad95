namespace Fenvato.TravelData
{
    /// <summary>
    /// Configures an optional service for booking.
    /// </summary>
    public sealed class OptionalServiceBooking
    {
        /// <summary>
        /// Gets or sets the optional service.
        /// </summary>
        public OptionalService OptionalService { get; set; }
        /// <summary>
        /// Gets or sets the air segment which is associated with the service.
        /// </summary>
        public AirSegment AirSegment { get; set; }
        /// <summary>
        /// Gets or sets the passenger to which the service is being purchased for.
        /// </summary>
        public Person Passenger { get; set; }
    }
}
