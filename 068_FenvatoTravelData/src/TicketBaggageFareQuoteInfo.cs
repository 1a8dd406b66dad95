namespace Fenvato.TravelData
{
    /// <summary>
    /// Contains information with respect to baggage fares per passenger and trip segment.
    /// </summary>
    public sealed class TicketBaggageFareQuoteInfo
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
        /// The specific baggage-fee combination used for fare calculation (1 to 5).
        /// </summary>
        public int BaggageNumber { get; set; }

        /// <summary>
        /// The baggage fee, shown as 2 decimals.
        /// </summary>
        public double BaggageFee { get; set; }

        /// <summary>
        /// The fare currency code, i.e. EUR.
        /// </summary>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Weight measure for calculation (h=pounds, k=kilograms).
        /// </summary>
        public string WeightDimension { get; set; }

        /// <summary>
        /// Starting segment of the applicable trip.
        /// </summary>
        public int TripStartSegmentNumber { get; set; }

        /// <summary>
        /// Ending segment of the applicable trip.
        /// </summary>
        public int TripEndSegmentNumber { get; set; }
    }
}
