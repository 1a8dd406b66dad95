/*
 * Records an add-to-trip-quote attempt. The caller sets the hotel identifier, rate plan type and
 * success flag, and GenerateTrackingObject copies them into AddToTripQuoteDimentions with no
 * measurements. The stopwatch starts at construction and Restart resets it, but the generated data
 * never reads its time.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Core.Tracking.Measurements;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Events
{
    public class AddToTripQuoteEventTracking : IEventTracking
    {
        public AddToTripQuoteEventTracking()
        {
            WatchTimer = Stopwatch.StartNew();
        }

        public string EventName => "Add to trip quotes";
        
        public Stopwatch WatchTimer { get; }
        public ISearchParameters SearchParameters { get; set; }

        public ProviderType ProviderType { get; set; }

        public IHotelIdentifier HotelId { get; set; }

        public string RatePlanType { get; set; }

        public bool IsSuccess { get; set; }

        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            // A null HotelId leaves chain and code null instead of throwing; errorMessages,
            // SearchParameters and ProviderType are not read.
            var dimension = new AddToTripQuoteDimentions
            {
                HotelChain = HotelId?.HotelChain,
                HotelCode = HotelId?.PropertyIdentifier,
                RatePlanType = RatePlanType,
                IsSuccess = IsSuccess
            };

            return new DynamicTelemetryData(dimension, null);
        }

        public List<DynamicTelemetryData> GenerateMultiTrackingObject(
                            IEnumerable<string> errorMessages = null)
        {
            // This tracker produces only the single object, so the list form is null.
            return null;
        }

        public void Restart()
        {
            WatchTimer.Restart();
        }
    }
}
