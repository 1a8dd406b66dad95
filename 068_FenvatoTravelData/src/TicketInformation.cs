namespace Fenvato.TravelData
{
    /// <summary>
    /// Contains summary information for a particular ticket in an itinerary.
    /// </summary>
    public sealed class TicketInformation
    {
        /// <summary>
        /// The passenger name reference.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// The two-character IATA Airline code.
        /// </summary>
        public string AirlineCode { get; set; }

        /// <summary>
        /// The ticket number for this passenger.
        /// </summary>
        public string TicketNumber { get; set; }

        /// <summary>
        /// The ticket number for the last ticket issued to this passenger in a conjunctive context.
        /// </summary>
        public string LastTicketNumber { get; set; }

        /// <summary>
        /// A uniqure string created when the itinerary is ticketed. This can be used with the
        /// Retrieve API of UAPI to improve retrieve stability as this is unique and never changes.
        /// </summary>
        public string ItineraryInvoiceNumber { get; set; }

        /// <summary>
        /// The source currency for the base fare amount.
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// The ticket base fare.
        /// </summary>
        public string Fare { get; set; }

        /// <summary>
        /// The ticket type. This is a numeric value in Elsavan where 0 means a normal ticket, 1
        /// means a refundable ticket, 2 means a fully flexible MCO, etc. This and the
        /// TicketingCarrierIndicator (ETICKETS) parameters are mutually exclusive.
        /// </summary>
        public string TicketType { get; set; }

        /// <summary>
        /// The date the ticket was actually issued. This is different from the ActualDate parameter
        /// which is the estimated ticketing date at the time of pricing the itinerary.
        /// </summary>
        public System.DateTime VendorIssueDate { get; set; }
    }
}
