/*
 * FareScheduleResponse gathers an availability response, currency, timing, warning text and a list
 * of FareScheduleDisplayFare entries. Each entry describes one fare tied to an air segment by line
 * number and id.
 */
using System;
using System.Collections.Generic;

namespace Fenvato.TravelData
{
    public sealed class FareScheduleResponse
    {
        /// <summary>
        /// Only this assembly can construct it, although every property has a public setter.
        /// </summary>
        internal FareScheduleResponse()
        { }
        public AirAvailabilityResponse AirAvailabilityResponse { get; set; }
        public DateTime LastRollinDataTime { get; set; }
        public Currency CurrencyCode { get; set; }
        public List<FareScheduleDisplayFare> FareScheduleDisplayFares { get; set; }
        public string FactoryName { get; set; }
        public bool ProcessedResult { get; set; }
        public string WarningMessage { get; set; }
    }

	public class FareScheduleDisplayFare
	{
        public int AirSegmentLineNumber { get; set; }
		public Guid AirSegmentId { get; set; }
		public int YAmt { get; set; }
		public double FareAmt { get; set; }
		public int FareAmtDecimalPlaces { get; set; }
		public string FareBasis { get; set; }
	    public string BookingClass { get; set; }
        public TripType TripType { get; set; }
	    /// <summary>
	    /// Gives "R" for RoundTrip and "O" for any other TripType value.
	    /// </summary>
	    public string Trip
	    {
            get { return TripType == TripType.RoundTrip ? "R" : "O"; }
	    }

        public bool RuleLookUpRequired { get; set; }
        public string Message { get; set; }
    }
}
