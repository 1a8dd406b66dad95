/*
 * Duration and processed hotel count for a rates load, filled by
 * HotelRatesBunchesLoadingEventTracking.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Measurements
{
    public class HotelRatesLoadingMeasurements : ICustomMeasurements
    {
        public long Duration { get; set; }
        public int HotelsAmount { get; set; }
    }
}
