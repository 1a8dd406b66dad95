/*
 * Records a route request. The caller sets the start and end locations and the directions type,
 * and GenerateTrackingObject copies them with the distinct error messages into
 * RouteRequestedDimentions with no measurements. ProviderType starts as NotAvailable, and the
 * stopwatch runs from construction without being read here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Fenvato.Core.Domain;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Core.Domain.Map;
using Fenvato.Tracking.Interfaces;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Tracking.Events
{
    public class RouteRequestedEventTracking : IEventTracking
    {
        public RouteRequestedEventTracking()
        {
            WatchTimer = Stopwatch.StartNew();
            // Default until a caller sets another provider.
            ProviderType = ProviderType.NotAvailable;
        }

        public string EventName => "Route requested";

        public ISearchParameters SearchParameters { get; set; }
        public ProviderType ProviderType { get; set; }

        public Stopwatch WatchTimer { get; }

        public string RouteStartLocation { get; set; }

        public string RouteEndLocation { get; set; }

        public DirectionsType DirectionsType { get; set; }

        public List<DynamicTelemetryData> GenerateMultiTrackingObject(
                            IEnumerable<string> errorMessages = null)
        {
            // Returns null; no list form.
            return null;
        }

        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            // DirectionsType is copied as the enum value itself, unlike the string fields around
            // it.
            var dimension = new RouteRequestedDimentions
            {
                TrackedErrors = GetError(errorMessages),
                RouteStartLocation = RouteStartLocation,
                RouteEndLocation = RouteEndLocation,
                DirectionsType = DirectionsType
            };
            return new DynamicTelemetryData(dimension, null);
        }

        public void Restart()
        {
            WatchTimer.Restart();
        }

        /// <summary>
        /// Null or empty input gives null; otherwise duplicates are removed and the rest joined
        /// with Environment.NewLine, so a, a, b gives two lines.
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
