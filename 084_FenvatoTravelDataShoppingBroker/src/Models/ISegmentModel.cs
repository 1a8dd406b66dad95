/*
 * Contract for a segment record made only of read-write properties; it defines no behaviour, so
 * every value comes from whatever implements it.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public interface ISegmentModel
    {
        string Vnd { get; set; }
        string FltNum { get; set; }
        string Class { get; set; }
        /// <summary>
        /// Dates and times, like StartDt here and StartTm and EndTm below, are plain strings, so
        /// the type itself does not check their format.
        /// </summary>
        string StartDt { get; set; }
        string StartAirp { get; set; }
        string EndAirp { get; set; }
        string Status { get; set; }
        /// <summary>
        /// NumSeats is the only integer member.
        /// </summary>
        int NumSeats { get; set; }
        string AvailDispType { get; set; }
        string StartTm { get; set; }
        string EndTm { get; set; }
        string OpSurf { get; set; }
        string StopOverIgnoreIndicator { get; set; }
        string VendorSpecificCode { get; set; }
        string AvailJourneyNumber { get; set; }
        string Spare1 { get; set; }
        string AvailSource { get; set; }
        string SponsoredFlighIndicator { get; set; }
        string SponsoredFlightLineNumber { get; set; }
        string NeutralFlightLineNumber { get; set; }
        string SponsoredFligthDBID { get; set; }
        bool IsDirectAccessSell { get; set; }
    }

}
