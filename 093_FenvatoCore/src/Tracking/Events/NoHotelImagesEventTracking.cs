/*
 * Reports why a hotel has no images. The hotel identifier, failed image list and total image count
 * are fixed at construction, and GenerateTrackingObject chooses a reason text and an optional JSON
 * list of failures. No measurements are produced, and the stopwatch is started but not read here.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

using Fenvato.Core.Domain;
using Fenvato.Tracking.Interfaces;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Core.Interfaces;

using Newtonsoft.Json;

namespace Fenvato.Core.Tracking.Events
{
    public class NoHotelImagesEventTracking : IEventTracking
    {
        /// <summary>
        /// Format placeholders take the failed count, then the total count.
        /// </summary>
        private const string FailedToLoadIamges = "Failed to load {0} image(s) from {1}";
        private const string NoHotelImages = "No hotel images";

        private IHotelIdentifier hotelIdentifier;

        private IEnumerable<string> failedImages;
        private int hotelImagesCount;

        public NoHotelImagesEventTracking(
            IHotelIdentifier hotelIdentifier,
            IEnumerable<string> failedImages,
            int hotelImagesCount)
        {
            this.hotelIdentifier = hotelIdentifier;
            this.failedImages = failedImages;
            this.hotelImagesCount = hotelImagesCount;

            WatchTimer = Stopwatch.StartNew();
        }

        public string EventName => "No Hotel Images";

        public ISearchParameters SearchParameters { get; set; }

        public ProviderType ProviderType { get; set; }

        public Stopwatch WatchTimer { get; }

        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            // hotelIdentifier is dereferenced directly, so it must be non-null.
            var dimension = new NoHotelImagesDimensions
            {
                HotelChain = hotelIdentifier.HotelChain,
                HotelCode = hotelIdentifier.PropertyIdentifier
            };

            // With 2 failed images out of 5, the reason is "Failed to load 2 image(s) from 5" and
            // FailedImages is a JSON array of the two entries. A null or empty list gives "No
            // hotel images" and leaves FailedImages null. A lazy sequence is enumerated up to
            // three times here.
            if (failedImages?.Any() == true)
            {
                dimension.NoImagesReason = 
                        string.Format(FailedToLoadIamges, failedImages.Count(), hotelImagesCount);
                dimension.FailedImages = JsonConvert.SerializeObject(failedImages.ToList());
            }
            else
            {
                dimension.NoImagesReason = NoHotelImages;
            }

            return new DynamicTelemetryData(dimension, null);
        }

        public List<DynamicTelemetryData> GenerateMultiTrackingObject(IEnumerable<string> errorMessages = null)
        {
            return null;
        }

        public void Restart()
        {
            WatchTimer.Restart();
        }
    }
}
