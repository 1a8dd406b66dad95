
/*
 * Pairs an AirSegment with a SegmentDirection as two settable properties.
 */
namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    public class RailAirSegmentContainer
    {
        public AirSegment Segment { get; set; }
        public SegmentDirection Direction { get; set; }
    }
}
