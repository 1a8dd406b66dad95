/*
 * Names the parts of an air segment, numbered 0 (Origin) through 6 (OperatedBy).
 */
namespace Fenvato.TravelData
{
    public enum AirSegmentSection
    {
        Origin,
        Destination,
        Carrier,
        FlightLink,
        Equipment,
        TechnicalStops,
        OperatedBy
    }
}
