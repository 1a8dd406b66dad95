/*
 * An ordered group of air segments that adds no members to Collection<AirSegment>.
 */
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Air;

namespace Fenvato.TravelData.Air.Shopping
{
    public class FlightGroup : Collection<AirSegment>
    {
    }
}
