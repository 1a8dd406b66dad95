/*
 * Elapsed milliseconds of a settings load, filled from the tracker's stopwatch.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Measurements
{
    public class SettingsLoadingMeasurements : ICustomMeasurements
    {
        public long Duration { get; set; }
    }
}
