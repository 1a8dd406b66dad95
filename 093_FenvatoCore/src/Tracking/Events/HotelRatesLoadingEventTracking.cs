/*
 * Collects per-hotel rate loading statistics and turns them into telemetry records. Callers add
 * one RatesTelemetry per hotel through AddRatesLoadingDuration. GenerateTrackingObject then emits
 * one summary record with the stopwatch time and all hotels serialized as compact JSON, and
 * GenerateMultiTrackingObject emits one record per hotel with that hotel's own timings. Both paths
 * end in the base class's DynamicTelemetryDataGenerator, which reads search-wide dimensions from
 * SearchParameters, so it must be set before either is called.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Core.Tracking.Measurements;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Events
{
    public class HotelRatesLoadingEventTracking : HotelRatesLoadingEventTrackingBase
    {
        /// <summary>
        /// Drops null properties from the JSON, so keys left null in the detailed per-hotel form,
        /// such as rate count, duration and trace ids, disappear.
        /// </summary>
        private readonly JsonSerializerSettings jsonSettingsSkipNulls = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
        /// <summary>
        /// Nothing here clears this list, Restart included, so a reused instance keeps reporting
        /// hotels added earlier.
        /// </summary>
        private readonly List<RatesTelemetry> ratesLoadedByHotel = new List<RatesTelemetry>();

        public void AddRatesLoadingDuration(RatesTelemetry ratesTelemetry)
        {
            ratesLoadedByHotel.AddThreadSafely(ratesTelemetry);
        }

        public override DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            // The title counts hotels actually added, while the HotelsAmount measurement uses the
            // caller-set ProceedItemsAmount, so the two can differ.
            var hotelsCount = ratesLoadedByHotel.Count;
            // Simple form: each hotel keeps its rate count and total duration, and its pages carry
            // durations without trace ids.
            var ratesTelemetries = ratesLoadedByHotel.Select(x => x.ToTelemetryObject(true));
            var measurement = new HotelRatesLoadingMeasurements
            {
                Duration = WatchTimer.ElapsedMilliseconds,
                HotelsAmount = ProceedItemsAmount,
            };

            var ratesLoadedByHotelJson = JsonConvert.SerializeObject(ratesTelemetries, Formatting.None, jsonSettingsSkipNulls);

            var dynamicTelemetryData = DynamicTelemetryDataGenerator(GetError(errorMessages), ratesLoadedByHotelJson, measurement, GetTitle(hotelsCount));

            return dynamicTelemetryData;
        }

        public override List<DynamicTelemetryData> GenerateMultiTrackingObject(IEnumerable<string> errorMessages = null)
        {
            var result = new List<DynamicTelemetryData>();
            foreach (var ratesPerByHotel in ratesLoadedByHotel)
            {
                var measurements = new RatesForHotelLoadingMeasurements
                {
                    RatesAmount = ratesPerByHotel.RatesAmount,
                    SemaphorAwait = ratesPerByHotel.SemaphorAwait,
                    Duration = ratesPerByHotel.RatesLoadingDuration,
                };

                // With chain C1 and code H1 this gives "Hotel Rates loading for C1 H1".
                var title = string.Format("{0} for {1} {2}", EventName, ratesPerByHotel.HotelChain, ratesPerByHotel.HotelCode);
                var ratesByHotelLoadingJson = JsonConvert.SerializeObject(ratesPerByHotel.ToTelemetryObject(false), Formatting.None, jsonSettingsSkipNulls);

                // Per-hotel records use the hotel's own joined error text; the errorMessages
                // argument is not read by this method.
                result.Add(DynamicTelemetryDataGenerator(ratesPerByHotel.Errors, ratesByHotelLoadingJson, measurements, title));
            }

            return result;
        }
    }

    /// <summary>
    /// Shared base for rate loading trackers that owns the stopwatch, the search context and the
    /// common dimension building, while subclasses choose the measurements and JSON payload of each
    /// record.
    /// </summary>
    public abstract class HotelRatesLoadingEventTrackingBase : IEventTracking
    {
        protected HotelRatesLoadingEventTrackingBase()
        {
            WatchTimer = System.Diagnostics.Stopwatch.StartNew();
        }

        public string EventName => "Hotel Rates loading";

        public System.Diagnostics.Stopwatch WatchTimer { get; }

        public ISearchParameters SearchParameters { get; set; }

        public ProviderType ProviderType { get; set; }

        public int ProceedItemsAmount { get; set; }

        public bool IsFastLoading { get; set; }

        public abstract DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null);

        public abstract List<DynamicTelemetryData> GenerateMultiTrackingObject(IEnumerable<string> errorMessages = null);

        public void Restart()
        {
            WatchTimer.Restart();
        }

        /// <summary>
        /// Null input or a list with nothing in it gives null; otherwise distinct messages are
        /// joined by newlines.
        /// </summary>
        protected static string GetError(IEnumerable<string> errorMessages)
        {
            string trackedError = null;
            if (errorMessages != null)
            {
                var trackedErrorList = errorMessages.Distinct().ToList();
                if (trackedErrorList.Any())
                {
                    trackedError = string.Join(System.Environment.NewLine, trackedErrorList);
                }
            }

            return trackedError;
        }

        protected static string GetTitle(int loadedCount)
        {
            // Pluralizes for every count but one: 1 gives "Rates were downloaded for 1 hotel",
            // while 0 and 2 give "0 hotels" and "2 hotels".
            return $"Rates were downloaded for {loadedCount} hotel" + (loadedCount > 1 ? "s" : string.Empty);
        }

        protected virtual DynamicTelemetryData DynamicTelemetryDataGenerator(
            string errorMessage,
            string ratesByHotelLoadingTelemetrics,
            ICustomMeasurements measurements,
            string title,
            string additionalTelemetrics = null)
        {
            // Fills hoaQuery and gpsQuery from SearchParameters through TrackingHelper, and both
            // are stored as dimensions unchanged.
            TrackingHelper.GetHoaOrGpsQuery(SearchParameters, out var hoaQuery, out var gpsQuery);

            // Blank rate access codes are filtered out; with no preferences the result is null,
            // but preferences holding only blank codes give an empty string.
            var fgCodes = SearchParameters.FrequentGuestPreferences?.Select(x => x.RateAccessCode).Where(s => !string.IsNullOrWhiteSpace(s));
            var fgCodesStr = fgCodes != null ? string.Join(", ", fgCodes) : null;

            // Each code list becomes a ", "-joined string, or null when it is missing or empty; an
            // empty errorMessage is also stored as null.
            var dim = new HotelRatesLoadingDimentions
            {
                ProviderType = ProviderType.ToDescriptionString(false, false),
                SearchCurrency = SearchParameters.Currency,
                NegotiatedCodes = SearchParameters.NegotiatedCodes != null && SearchParameters.NegotiatedCodes.Any() ? string.Join(", ", SearchParameters.NegotiatedCodes) : null,
                FenvatoExclusiveCodes = SearchParameters.FenvatoExclusiveCodes != null && SearchParameters.FenvatoExclusiveCodes.Any() ? string.Join(", ", SearchParameters.FenvatoExclusiveCodes) : null,
                ConsortiumCodes = SearchParameters.ConsortiumCodes != null && SearchParameters.ConsortiumCodes.Any() ? string.Join(", ", SearchParameters.ConsortiumCodes) : null,
                OtherCodes = SearchParameters.OtherCodes != null && SearchParameters.OtherCodes.Any() ? string.Join(", ", SearchParameters.OtherCodes) : null,
                FrequentGuestCodes = fgCodesStr,
                Title = title,
                TrackedErrors = string.IsNullOrEmpty(errorMessage) ? null : errorMessage,
                RatesByHotelLoading = ratesByHotelLoadingTelemetrics,
                AdditionalTelemetrics = additionalTelemetrics,
                HoaQuery = hoaQuery,
                GpsQuery = gpsQuery,
                IsFastLoading = IsFastLoading,
            };

            return new DynamicTelemetryData(dim, measurements);
        }
    }
}
