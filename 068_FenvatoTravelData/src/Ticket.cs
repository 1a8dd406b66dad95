namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a ticket.
    /// </summary>
    public sealed class Ticket
    {
        /// <summary>
        /// Empty constructor.
        /// </summary>
        public Ticket()
        {
        }

        /// <summary>
        /// The numeric vendor code.
        /// </summary>
        public string AirVendorNumericCode { get; set; }

        /// <summary>
        /// The ticket number.
        /// </summary>
        public string TicketNumber { get; set; }

        /// <summary>
        /// Segment info details.
        /// </summary>
        public TicketSegment SegmentInfo { get; set; }
    }
}
