/*
 * Turns a hotel-details download into telemetry. The caller sets item counts, status, unparsed
 * chain codes and search parameters, and GenerateTrackingObject folds them into text dimensions
 * plus count and duration measurements. Duration is stopwatch time since construction or the last
 * Restart, so create or restart the object when loading starts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Helpers;
using Fenvato.Core.Tracking.Measurements;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Events
{
    public class HotelDetailsLoadingEventTracking : IEventTracking, IHotelErrorDetails
    {
        public HotelDetailsLoadingEventTracking()
        {
            WatchTimer = Stopwatch.StartNew();
        }

        public string EventName => "Hotel details loading";
        
        public Stopwatch WatchTimer { get; }
        public ISearchParameters SearchParameters { get; set; }

        public ProviderType ProviderType { get; set; }

        public int ProceedItemsAmount { get; set; }

        public int RequestedHotelsAmount { get; set; }

        public int StatusCode { get; set; }
        public string StatusMessage { get; set; }
        public string[] NotParsedChainCodes { get; set; }

        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            // Title pluralises only above one: 1 gives "Download hotel details for 1 hotel", 3
            // gives "...3 hotels", and 0 gives "0 hotel". Error messages are de-duplicated and
            // joined by newlines, or null when there are none.
            var dimension = new HotelDetailsLoadingDimentions
            {
                ProviderType = ((Enum)ProviderType).ToDescriptionString(useOriginalCase: true),

                Title = $"Download hotel details for {ProceedItemsAmount} hotel{(ProceedItemsAmount > 1 ? "s" : string.Empty)}",

                TrackedErrors = 
                    (errorMessages != null && errorMessages.Any())
                    ? string.Join(Environment.NewLine, errorMessages.Distinct())
                    : null
            };

            // Only one of the two queries is set, depending on the search type; both stay null
            // without search parameters.
            TrackingHelper.GetHoaOrGpsQuery(SearchParameters, out string hoaQuery, out string gpsQuery);
            dimension.HoaQuery = hoaQuery;
            dimension.GpsQuery = gpsQuery;

            
            // An unset StatusCode is 0 and still passes, so only a negative code or an empty
            // message gives null. Code 404 with "Not Found" gives "Status 404 - Not Found".
            dimension.StatusMessage = 
                StatusCode >= 0 && !string.IsNullOrEmpty(StatusMessage)
                    ? $"Status {StatusCode.ToString()} - {StatusMessage}"
                    : null;

            dimension.NotParsedChainCodes = 
                (NotParsedChainCodes != null && NotParsedChainCodes.Any())
                ? string.Join(Environment.NewLine, NotParsedChainCodes)
                : null;
            

            // HotelsAmount reports the processed count and RequestedHotelsAmount the requested
            // one, so the two can differ.
            var measurments = new HotelDetailsLoadingMeasurements
            {
                Duration = WatchTimer.ElapsedMilliseconds,
                HotelsAmount = ProceedItemsAmount,
                RequestedHotelsAmount = RequestedHotelsAmount
            };

            return new DynamicTelemetryData(dimension, measurments);
        }

        public List<DynamicTelemetryData> GenerateMultiTrackingObject(
                            IEnumerable<string> errorMessages = null)
        {
            return null;
        }

        public void Restart()
        {
            WatchTimer.Restart();
        }
    }
}
