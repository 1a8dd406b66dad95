/*
 * Reports the rule count of a single rate, taken from the RateRulesTelemetry given at
 * construction, as a record titled with hotel chain, hotel code, rate plan type and rate name.
 * GenerateTrackingObject returns that one record, or null when no telemetry was given.
 * GenerateMultiTrackingObject builds the same record inside a list, which is empty in that case.
 * The stopwatch is restartable but no duration is reported, and neither method reads
 * SearchParameters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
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
    public class RateRulesLoadingEventTracking : IEventTracking
    {
        /// <summary>
        /// May be null, and both generation methods check it before use.
        /// </summary>
        private readonly RateRulesTelemetry rateRulesLoaded;

        public RateRulesLoadingEventTracking(RateRulesTelemetry rateRulesTelemetry)
        {
            rateRulesLoaded = rateRulesTelemetry;
            WatchTimer = Stopwatch.StartNew();
        }

        public string EventName => "Rate Rules loading";

        public ProviderType ProviderType { get; set; }

        public ISearchParameters SearchParameters { get; set; }

        public Stopwatch WatchTimer { get; }

        public List<DynamicTelemetryData> GenerateMultiTrackingObject(IEnumerable<string> errorMessages = null)
        {
            _ = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            var result = new List<DynamicTelemetryData>();

            if (rateRulesLoaded != null)
            {
                // Chain C1, code H1, plan P and rate R give "Rate Rules loading for C1 H1, rate P
                // R"; null parts are formatted as empty text.
                var title = string.Format("{0} for {1} {2}, rate {3} {4}", EventName, rateRulesLoaded.HotelChain, rateRulesLoaded.HotelCode, rateRulesLoaded.RatePlanType, rateRulesLoaded.RateName);
                var measurements = new RateRulesLoadingMeasurements
                {
                    RateRulesAmount = rateRulesLoaded.RateRulesAmount,
                };

                // Errors come from the argument, not from the rate rules telemetry.
                var dim = new HotelRatesLoadingDimentions
                {
                    ProviderType = ProviderType.ToDescriptionString(false, false),
                    Title = title,
                    TrackedErrors = GetError(errorMessages),
                };

                result.Add(new DynamicTelemetryData(dim, measurements));
            }

            return result;
        }

        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            var seetings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };

            // Returns null rather than an empty record, so callers must handle a null result.
            if (rateRulesLoaded == null)
            {
                return null;
            }

            var title = string.Format("{0} for {1} {2}, rate {3} {4}", EventName, rateRulesLoaded.HotelChain, rateRulesLoaded.HotelCode, rateRulesLoaded.RatePlanType, rateRulesLoaded.RateName);
            var measurements = new RateRulesLoadingMeasurements
            {
                RateRulesAmount = rateRulesLoaded.RateRulesAmount,
            };

            var dim = new HotelRatesLoadingDimentions
            {
                ProviderType = ProviderType.ToDescriptionString(false, false),
                Title = title,
                TrackedErrors = GetError(errorMessages),
            };

            return new DynamicTelemetryData(dim, measurements);
        }

        public void Restart()
        {
            WatchTimer.Restart();
        }

        /// <summary>
        /// Null input or an empty list gives null; otherwise duplicates are dropped and the rest
        /// are joined by newlines.
        /// </summary>
        protected static string GetError(IEnumerable<string> errorMessages)
        {
            string trackedError = null;
            if (errorMessages != null)
            {
                var trackedErrorList = errorMessages.Distinct().ToList();
                if (trackedErrorList.Any())
                {
                    trackedError = string.Join(Environment.NewLine, trackedErrorList);
                }
            }

            return trackedError;
        }
    }
}
