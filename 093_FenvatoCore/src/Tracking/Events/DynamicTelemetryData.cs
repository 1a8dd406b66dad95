/*
 * Pairs one dimensions object with an optional measurements object, null by default; both are set
 * once at construction and exposed through get-only properties.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Events
{
    public class DynamicTelemetryData
    {
        public DynamicTelemetryData(ICustomDimentions customDimensions, ICustomMeasurements customMeasurements = null)
        {
            CustomDimensions = customDimensions;
            CustomMeasurements = customMeasurements;
        }

        public ICustomDimentions CustomDimensions { get; }
        public ICustomMeasurements CustomMeasurements { get; }
    }
}
