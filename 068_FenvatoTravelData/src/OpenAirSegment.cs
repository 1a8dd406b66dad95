namespace Fenvato.TravelData
{
    /// <summary>
    /// Contains information about an Open Air Segment, or AA segment.
    /// </summary>
    public sealed class OpenAirSegment : Segment
    {
        /// <summary>
        /// Only this assembly creates the segment. All its setters are internal.
        /// </summary>
        internal OpenAirSegment() : base() { }        
        /// <summary>
        /// Type of segment.
        /// </summary>
        public override SegmentType SegmentType
        {
            // Fixed per subclass, so callers can switch on SegmentType instead of testing the
            // runtime type.
            get { return SegmentType.OpenAir; }
        }
        /// <summary>
        /// The current status code of the segment. GK = Action needed to sell. HK or KK = Seats have been sold.  HX = This segment is cancelled.
        /// </summary>
        public string SegmentStatusCode { get; internal set; }

        #region Booking

        /// <summary>
        /// Gets or sets whether the flight has already been flown.
        /// </summary>
        public bool FlightHaveBeenFlown { get; internal set; }

        /// <summary>
        /// Gets or sets the AirVendor of the Carrier.
        /// </summary>
        public AirVendor Carrier { get; internal set; }

        /// <summary>
        /// Gets or sets the number of seats to book.  This number cannot be changed after the segment is created.
        /// </summary>
        public int NumberOfSeats { get; internal set; }

        /// <summary>
        /// Gets or sets the IATA Location Object of the origin of the air segment.
        /// </summary>
        public IataLocation Origin { get; internal set; }

        /// <summary>
        /// Gets or sets the IATA Location Object of the destination of the air segment.
        /// </summary>
        public IataLocation Destination { get; internal set; }

        /// <summary>
        /// Gets the booking class of the flight. (e.g. "M", "X", "Y", "Z", etc.)  This value cannot be changed after the segment is created.
        /// </summary>
        public string BookingClass { get; internal set; }

        /// <summary>
        /// When connecting flights are needed, this is a boolean that determines whether an arrival/departure band displays on the segment.  
        /// Flags one air segment in the Other Air Section as a connecting flight  (1P2V segment instead of an 1V segment). 
        /// If the current segment is not a connection segment, this option is ignored.
        /// </summary>
        public bool SegmentIsNotAStop { get; internal set; }

        #endregion Booking

        #region Quoting

        /// <summary>
        /// ** SEE CALLED OUT NOTE **:  Gets or sets whether the segment should be ignored for fare quotes.  
        /// 
        /// ** WARNING ** As of 04/26/2011, 
        /// this value cannot be unset in transactions other 
        /// than BookingDataTransaction, as you must rebook the flight to make it a part of the message.
        /// </summary>
        public bool IgnoreSegmentForFareQuotes { get; internal set; }

        #endregion Quoting
    }
}
