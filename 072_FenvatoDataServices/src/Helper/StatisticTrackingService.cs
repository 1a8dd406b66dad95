/*
 * Sends tracking events through the shared Telemetry tracker, where each IEventTracking supplies
 * its name, a stopwatch, and the dimensions and measurements to report. TrackEvent sends one
 * event, TrackEachEvent sends one event per generated item, and both ignore a null event.
 */
using Fenvato.Core.Tracking;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Core.Tracking.Events;
using Fenvato.Core.Tracking.Measurements;
using System.Collections.Generic;
using Fenvato.Tracking;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.DataServices.Helper
{
    public class StatisticTrackingService : IStatisticTrackingService
    {
        private static InitialHotelsSearchLoadingEventTracking appSearchLifetimeEventTrackingDependency;

        protected virtual ITracker EventTracker => Telemetry.Tracker;
        /// <summary>
        /// The instance is created on first access, and the same instance is returned afterwards.
        /// </summary>
        public static InitialHotelsSearchLoadingEventTracking AppSearchLifetimeEventTrackingDependency => appSearchLifetimeEventTrackingDependency ?? (appSearchLifetimeEventTrackingDependency = new InitialHotelsSearchLoadingEventTracking());

        public void TrackEvent(IEventTracking eventToTrack, IEnumerable<string> errorMessages = null)
        {
            if (eventToTrack != null)
            {
                // The timer is stopped before the tracking object is generated from the event.
                eventToTrack.WatchTimer.Stop();
                DynamicTelemetryData dimentionsAndMeasurements = eventToTrack.GenerateTrackingObject(errorMessages);
                Telemetry.Tracker.TrackEvent(eventToTrack.EventName, dimentionsAndMeasurements.CustomDimensions, dimentionsAndMeasurements.CustomMeasurements);
            }
        }
        public void TrackEachEvent(IEventTracking eventToTrack, IEnumerable<string> errorMessages = null)
        {
            if (eventToTrack != null)
            {
                // Here the items are generated before the timer stops, and every item is sent
                // under the same event name.
                var dimentionsAndMeasurements = eventToTrack.GenerateMultiTrackingObject(errorMessages);

                eventToTrack.WatchTimer.Stop();
                foreach (DynamicTelemetryData dm in dimentionsAndMeasurements)
                {
                    Telemetry.Tracker.TrackEvent(eventToTrack.EventName, dm.CustomDimensions, dm.CustomMeasurements);
                }
            }
        }
    }
}
