/*
 * Duration plus processed and requested hotel counts for a hotel-details load, filled by
 * HotelDetailsLoadingEventTracking.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Measurements
{
    public class HotelDetailsLoadingMeasurements : ICustomMeasurements
    {
        public long Duration { get; set; }
        public int HotelsAmount { get; set; }
        public int RequestedHotelsAmount { get; set; }
    }
}
