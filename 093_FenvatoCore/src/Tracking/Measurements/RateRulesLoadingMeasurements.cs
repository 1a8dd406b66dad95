/*
 * Holds the number of rate rules loaded, as a telemetry measurement.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Measurements
{
    public class RateRulesLoadingMeasurements : ICustomMeasurements
    {
        public int RateRulesAmount { get; set; }
    }
}
