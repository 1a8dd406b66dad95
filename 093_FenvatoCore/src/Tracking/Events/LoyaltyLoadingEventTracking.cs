/*
 * Times a loyalty load. The stopwatch starts at construction, and GenerateTrackingObject reports
 * its elapsed milliseconds in LoyaltyLoadingMeasurements, paired with empty dimensions.
 * ProviderType starts as BackendService; errors and search parameters are not read.
 */
using System.Collections.Generic;
using System.Diagnostics;

using Fenvato.Core.Domain;
using Fenvato.Tracking.Interfaces;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Tracking.Measurements;
using Fenvato.Core.Tracking.Dimentions;

namespace Fenvato.Core.Tracking.Events
{
    public class LoyaltyLoadingEventTracking : IEventTracking
    {
        public LoyaltyLoadingEventTracking()
        {
            WatchTimer = Stopwatch.StartNew();
            ProviderType = ProviderType.BackendService;
        }

        public string EventName => "Loyalty Loading";
        
        public Stopwatch WatchTimer { get; }
        public ISearchParameters SearchParameters { get; set; }

        public ProviderType ProviderType { get; set; }

        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            // Elapsed time since construction or the last Restart, so generate when loading
            // finishes; calling again later reports a larger value.
            var measurments = new LoyaltyLoadingMeasurements
            {
                Duration = WatchTimer.ElapsedMilliseconds
            };

            return new DynamicTelemetryData(new LoyaltyLoadingDimensions(), measurments);
        }

        public List<DynamicTelemetryData> GenerateMultiTrackingObject(
                            IEnumerable<string> errorMessages = null)
        {
            // Returns null; only the single object is produced.
            return null;
        }

        public void Restart()
        {
            WatchTimer.Restart();
        }
    }
}
