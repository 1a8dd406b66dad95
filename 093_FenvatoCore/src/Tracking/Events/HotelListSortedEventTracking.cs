/*
 * Records a hotel-list sort. The sort type, order and method are fixed at construction, and
 * GenerateTrackingObject combines them with the query derived from SearchParameters into
 * HotelListSortedDimentions with no measurements. SearchParameters is read when the object is
 * generated, not when it is built.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Events
{
    public class HotelListSortedEventTracking : IEventTracking
    {
        /// <summary>
        /// Readonly copies of the constructor arguments, so one instance always reports the same
        /// sort.
        /// </summary>
        private readonly string sortType;
        private readonly string sortOrder;
        private readonly string sortMethod;


        public HotelListSortedEventTracking(string sortType, string sortOrder, string sortMethod)
        {
            this.sortType = sortType;
            this.sortOrder = sortOrder;
            this.sortMethod = sortMethod;
            WatchTimer = Stopwatch.StartNew();
        }

        public string EventName => "Hotel List Sorted";
        
        public Stopwatch WatchTimer { get; }
        public ISearchParameters SearchParameters { get; set; }

        public ProviderType ProviderType { get; set; }

        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            // Resolved at generation time, so SearchParameters must be set before this call; if it
            // is null, both queries stay null.
            TrackingHelper.GetHoaOrGpsQuery(SearchParameters, out string hoaQuery, out string gpsQuery);

            var dimension = new HotelListSortedDimentions(
                    hoaQuery: hoaQuery,
                    gpsQuery: gpsQuery,
                    sortType: sortType,
                    sortOrder: sortOrder,
                    sortMethod: sortMethod);

            return new DynamicTelemetryData(dimension, null);
        }

        public List<DynamicTelemetryData> GenerateMultiTrackingObject(
                            IEnumerable<string> errorMessages = null)
        {
            // List form not produced; returns null.
            return null;
        }

        public void Restart()
        {
            WatchTimer.Restart();
        }
    }
}
