/*
 * Holds one leg of a low-cost booking as plain strings. LowcostBooking parses StartDate as
 * yyyyMMdd, chains StartPoint and EndPoint into the itinerary, and maps the first AirVendor to a
 * vendor name.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class LowcostSegment
    {
        public int Id { get; set; }

        public string AirVendor { get; set; }
        
        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public string StartPoint { get; set; }

        public string EndPoint { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }
        
        public string BookingClass { get; set; }
        
        public int FlightNumber { get; set; }

        public string TicketLink { get; set; }
    }
}
