/*
 * Holds one segment's values as plain settable properties behind ISegmentModel, with no checks or
 * defaults of its own: strings start null, NumSeats at 0 and IsDirectAccessSell at false.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    /// <summary>
    /// One air segment of a passive-segment request: the fields of <see cref="ISegmentModel"/>.
    /// </summary>
    public class SegmentModel : ISegmentModel
    {
        public string Vnd { get; set; }
        public string FltNum { get; set; }
        public string Class { get; set; }
        public string StartDt { get; set; }
        public string StartAirp { get; set; }
        public string EndAirp { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// NumSeats is the only numeric field; dates, times and flight numbers are kept as strings,
        /// so no format is checked when they are set.
        /// </summary>
        public int NumSeats { get; set; }
        public string AvailDispType { get; set; }
        public string StartTm { get; set; }
        public string EndTm { get; set; }
        public string OpSurf { get; set; }
        public string StopOverIgnoreIndicator { get; set; }
        public string VendorSpecificCode { get; set; }
        public string AvailJourneyNumber { get; set; }
        public string Spare1 { get; set; }
        public string AvailSource { get; set; }
        public string SponsoredFlighIndicator { get; set; }
        public string SponsoredFlightLineNumber { get; set; }
        public string NeutralFlightLineNumber { get; set; }
        public string SponsoredFligthDBID { get; set; }
        /// <summary>
        /// IsDirectAccessSell stays false until a caller sets it.
        /// </summary>
        public bool IsDirectAccessSell { get; set; }
    }
}
