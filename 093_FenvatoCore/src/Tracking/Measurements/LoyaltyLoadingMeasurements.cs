/*
 * Elapsed milliseconds of a loyalty load, filled from the tracker's stopwatch.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Measurements
{
    public class LoyaltyLoadingMeasurements : ICustomMeasurements
    {
        public long Duration { get; set; }
    }
}
