/*
 * Times a settings load. The stopwatch starts at construction, and GenerateTrackingObject reports
 * its elapsed milliseconds in SettingsLoadingMeasurements, paired with empty dimensions.
 * ProviderType starts as BackendService; errors and search parameters are not read.
 */
using System.Collections.Generic;
using System.Diagnostics;

using Fenvato.Core.Domain;
using Fenvato.Tracking.Interfaces;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Core.Tracking.Measurements;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Tracking.Events
{
    public class SettingsLoadingEventTracking : IEventTracking
    {
        public SettingsLoadingEventTracking()
        {
            WatchTimer = Stopwatch.StartNew();
            ProviderType = ProviderType.BackendService;
        }

        public string EventName => "Settings Loading";
        
        public Stopwatch WatchTimer { get; }
        public ISearchParameters SearchParameters { get; set; }

        public ProviderType ProviderType { get; set; }

        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            // Elapsed time since construction or the last Restart; call Restart before a repeated
            // load so earlier time is not counted.
            var measurments = new SettingsLoadingMeasurements
            {
                Duration = WatchTimer.ElapsedMilliseconds
            };

            return new DynamicTelemetryData(new SettingsLoadingDimentions(), measurments);
        }

        public List<DynamicTelemetryData> GenerateMultiTrackingObject(
                            IEnumerable<string> errorMessages = null)
        {
            // Returns null; no list form.
            return null;
        }

        public void Restart()
        {
            WatchTimer.Restart();
        }
    }
}
