/*
 * Times the whole initial search, from construction or Restart until the record is generated, and
 * reports it with only terminal entry, provider type and errors as dimensions. ProviderType
 * defaults to Smartpoint. The isTracked flag lets callers report the event once: MarkAsTracked
 * sets it, Restart clears it along with the stopwatch, and GenerateTrackingObject neither reads
 * nor changes it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Core.Tracking.Measurements;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Events
{
    public class InitialHotelsSearchLoadingEventTracking : IEventTracking
    {
        private bool isTracked;

        public InitialHotelsSearchLoadingEventTracking()
        {
            WatchTimer = Stopwatch.StartNew();
            ProviderType = ProviderType.Smartpoint;
        }

        public bool IsTracked => isTracked;

        public string EventName => "Initial search total time";

        public Stopwatch WatchTimer { get; }

        public ISearchParameters SearchParameters { get; set; }

        public ProviderType ProviderType { get; set; }

        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            var sp = SearchParameters;

            // Errors are null for null or empty input, else distinct messages one per line.
            var dim = new HotelsSearchDimentions
            {
                TerminalEntry = string.IsNullOrEmpty(sp.TerminalEntry) ? null : sp.TerminalEntry,
                ProviderType = ProviderType.ToDescriptionString(false, false),
                TrackedErrors = errorMessages != null && errorMessages.Any() ? string.Join(System.Environment.NewLine, errorMessages.Distinct()) : null,
            };

            var measurements = new HotelSearchMeasurements
            {
                Duration = WatchTimer.ElapsedMilliseconds,
            };

            return new DynamicTelemetryData(dim, measurements);
        }

        public List<DynamicTelemetryData> GenerateMultiTrackingObject(IEnumerable<string> errorMessages = null)
        {
            return null;
        }

        public void Restart()
        {
            // Clearing the flag here lets the next search be reported again after an earlier
            // MarkAsTracked.
            isTracked = false;
            WatchTimer.Restart();
        }

        public void MarkAsTracked()
        {
            isTracked = true;
        }
    }
}
