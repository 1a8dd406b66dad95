/*
 * Carries the result of translating one cryptic availability entry: whether it is one, the
 * requested action, the built search or the exception caught while building it, and any inbound
 * part split off after "++".
 */
using System;
using Fenvato.TravelData.Search;
using Fenvato.TravelData;

namespace Fenvato.CrypticConverter
{
    public class AirAvailabilityCrypticRequest
    {
        public bool IsAirAvailabilityEntry { get; set; }
        public AirAvailabilityAction Action { get; set; }
        public string Entry { get; set; }
        public Exception EntryError { get; set; }
        public AirAvailabilitySearch SearchRequest { get; set; }
        public string InboundEntry { get; set; }
        public int DepartureDatePlusMinus { get; set; }
        public DayOfWeek? DepartureDateNextDayOfWeek { get; set; }
        public bool IsFollowUpEntry 
        {
            get
            {
                // True only for the three actions that reuse earlier results instead of starting a
                // new availability request.
                return (Action == AirAvailabilityAction.MoreAvailability 
                    || Action == AirAvailabilityAction.RedisplayAvailability
                    || Action == AirAvailabilityAction.CancelPreviousRequest) ? true : false;
            }
        }
        public bool CarrierSpecificOrLastSeatAvailabilityOnly { get; set; }
    }
}
