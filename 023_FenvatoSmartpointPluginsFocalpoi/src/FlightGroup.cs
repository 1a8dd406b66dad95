/*
 * An ordered run of air segments, handled as one connecting journey.
 */
using System.Collections.ObjectModel;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    public class FlightGroup : Collection<AirSegment>
    {
        public FlightGroup()
            : base()
        {
        }
    }
}
