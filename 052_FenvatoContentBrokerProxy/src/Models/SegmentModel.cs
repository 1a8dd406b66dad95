/*
 * Flat flight segment record for display. Every value except three booleans is a plain string, so
 * dates, times, flight and segment numbers are kept as given and never parsed or checked here. The
 * VSD Segment class holds similar data with int and DateTime? types.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class SegmentModel
    {
        public string Id { get; set; }
        public bool IsSelected { get; set; }
        public string Carrier { get; set; }
        public string FlightNumber { get; set; }
        public string SegmentNumber { get; set; }
        public string StartDate { get; set; }
        public string OriginCityCode { get; set; }
        public string DestinationCityCode { get; set; }
        public string Status { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string OriginCityName { get; set; }
        public string DestinationCityName { get; set; }
        public string OriginAirport { get; set; }
        public string DestinationAirport { get; set; }
        /// <summary>
        /// Both connecting flags default to false, and nothing here keeps them consistent with
        /// neighbouring segments.
        /// </summary>
        public bool ConnectingFromSegment { get; set; }
        public bool ConnectingToSegment { get; set; }
        public string AvailDispType { get; set; }
        public string AvailavilityType { get; set; }
        public string CabinClass { get; set; }
        public string Duration { get; set; }
        public string Aircraft { get; set; }
        public string Operator { get; set; }
        public string BaggeAllowance { get; set; }
        public string Stepovers { get; set; }
        public string Icon { get; set; }
    }
}
