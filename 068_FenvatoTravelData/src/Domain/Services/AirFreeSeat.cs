/*
 * Holds one free-seat record: a key, a seat, an optional status and source, and references to a
 * segment and a traveler. Only ActionType has a public setter; the others are set inside the
 * assembly.
 */
using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.Services
{
    public class AirFreeSeat
    {
        #region Public Properties

        public string Key { get; internal set; }
        public string Seat { get; internal set; }
        public OptionalServiceStatus? Status { get; internal set; }
        public OptionalServiceSourceType? Source { get; internal set; }
        public string AirSegmentRef { get; internal set; }
        public string BookingTravelerRef { get; internal set; }
        public BookingActionType ActionType { get; set; }

        #endregion
    }
}
