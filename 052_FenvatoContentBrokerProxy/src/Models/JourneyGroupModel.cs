/*
 * Ties a component to a journey and segment by id strings, with the control name, origin and
 * destination.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class JourneyGroupModel
    {
        public string JourneyId { get; set; }
        public string SegmentId { get; set; }
        public string ControlName { get; set; }
        public string Origin { get; set; }
        public string Destination { get; set; }
    }
}
