namespace Fenvato.TravelData
{
    /// <summary>
    /// Contains information with respect to baggage per passenger and trip segment.
    /// </summary>
    public sealed class TicketBaggageInfo
    {
        /// <summary>
        /// Passenger number (1 for first passenger, 2 for second passenger, etc.)
        /// </summary>
        public int PassengerNumber { get; set; }

        /// <summary>
        /// The quote number for this quote in the given session. 1 for COMB QUOTE PATH.
        /// </summary>
        public int QuoteNumber { get; set; }

        /// <summary>
        /// The type of baggage allowance = CB, FB, etc.
        /// </summary>
        public string BaggageType { get; set; }

        /// <summary>
        /// Formerly Passenger Designation Name, i.e. CHD04.
        /// </summary>
        public string PassengerType { get; set; }

        /// <summary>
        /// The origin city IATA code.
        /// </summary>
        public string OriginCity { get; set; }

        /// <summary>
        /// The destination city IATA code.
        /// </summary>
        public string DestinationCity { get; set; }

        /// <summary>
        /// The number of baggage allowed, i.e. 1, 2, or 3.
        /// </summary>
        public int BaggageAllowanceValue { get; set; }

        /// <summary>
        /// The unit of baggage allowed, i.e. kg.
        /// </summary>
        public string BaggageAllowanceUnit { get; set; }

        /// <summary>
        /// The carrier IATA code.
        /// </summary>
        public string CarrierCode { get; set; }

        /// <summary>
        /// Starting segment of trip for which baggage information is applied.
        /// </summary>
        public int TripStartSegmentNumber { get; set; }

        /// <summary>
        /// Ending segment of trip for which baggage information is applied.
        /// </summary>
        public int TripEndSegmentNumber { get; set; }

        /// <summary>
        /// URL of the baggage webpage of the operating carrier.
        /// </summary>
        public string CarrierBaggageUrl { get; set; }
    }
}
