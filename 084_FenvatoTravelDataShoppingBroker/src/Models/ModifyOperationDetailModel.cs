/*
 * Describes one change to a journey: current and new origin, destination and departure time, plus
 * the direction and the action.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class ModifyOperationDetailModel
    {
        public ModifyOperationDetailModel()
        {
            // Starts the four place codes as empty strings so they read as empty, not null, until
            // set; the two dates still default to DateTime.MinValue.
            CurrentOrigin = string.Empty;
            CurrentDestination = string.Empty;
            NewOrigin = string.Empty;
            NewDestination = string.Empty;
        }
        public string CurrentOrigin { get; set; }
        public string CurrentDestination { get; set; }
        public string NewOrigin { get; set; }
        public string NewDestination { get; set; }
        public System.DateTime CurrentDepartureDateTime { get; set; }
        public System.DateTime NewDepartureDateTime { get; set; }
        public JourneyType SegmentDirection { get; set; }
        public ModifyAction Action { get; set; }
    }
}
