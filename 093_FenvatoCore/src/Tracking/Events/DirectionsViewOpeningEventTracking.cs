/*
 * Builds the telemetry for opening a directions view. The caller sets Location, and
 * GenerateTrackingObject pairs it with the distinct error messages, with no measurements.
 * ProviderType starts as NotAvailable, and the stopwatch runs from construction without being read
 * here.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

using Fenvato.Core.Domain;
using Fenvato.Tracking.Interfaces;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Tracking.Events
{
    public class DirectionsViewOpeningEventTracking : IEventTracking
    {
        public DirectionsViewOpeningEventTracking()
        {
            WatchTimer = Stopwatch.StartNew();
            ProviderType = ProviderType.NotAvailable;
        }

        public string EventName => "Directions View opening";

        public ISearchParameters SearchParameters { get; set; }
        public ProviderType ProviderType { get; set; }

        public Stopwatch WatchTimer { get; }

        public string Location { get; set; }

        public List<DynamicTelemetryData> GenerateMultiTrackingObject(
                            IEnumerable<string> errorMessages = null)
        {
            // Only the single-object form is produced; this returns null.
            return null;
        }

        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            var dimension = new DirectionsViewOpeningDimentions
            {
                TrackedErrors = GetError(errorMessages),
                Location = Location
            };
            return new DynamicTelemetryData(dimension, null);
        }

        public void Restart()
        {
            WatchTimer.Restart();
        }

        /// <summary>
        /// Removes duplicates before joining with Environment.NewLine, so messages a, b, a give two
        /// lines. A null or empty sequence gives null, leaving TrackedErrors unset instead of
        /// empty.
        /// </summary>
        protected static string GetError(IEnumerable<string> errorMessages)
        {
            string trackedErrors = null;
            if (errorMessages != null)
            {
                var errorMesList = errorMessages.Distinct().ToList();

                if (errorMesList.Any())
                {
                    trackedErrors = string.Join(Environment.NewLine, errorMesList);
                }
            }

            return trackedErrors;
        }
    }
}
