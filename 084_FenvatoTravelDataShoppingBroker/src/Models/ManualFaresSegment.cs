/*
 * Describes one flight segment of a manual fare. Only SegmentNumber is numeric; flight number,
 * seat count and every date and time are strings, so callers must agree on their formats, because
 * nothing here parses or checks them.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models 
{
    public class ManualFaresSegment
    {
        public string ACCode { get; set; }

        public string FlightNumber { get; set; }

        public string StatusCode { get; set; }

        public string Origin { get; set; }

        public string Destination { get; set; }

        public string CabinClass { get; set; }

        public string StartDate { get; set; }

        public string StartDateTime { get; set; }

        public string EndDateTime { get; set; }

        public string NumberOfSeats { get; set; }

        public int SegmentNumber { get; set; }

        public string PlatingCarrier { get; set; }

        public string TicketNumber { get; set; }

        public string FareBasis { get; set; }

    }
}
