/*
 * Search duration and a nullable loaded-hotel count, which can stay unset when unknown.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Measurements
{
    public class HotelSearchMeasurements : ICustomMeasurements
    {
        public long Duration { get; set; }
        public int? LoadedHotelsAmount { get; set; }
    }
}
