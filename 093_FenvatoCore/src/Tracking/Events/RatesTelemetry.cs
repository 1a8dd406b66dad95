/*
 * Records how rates for one hotel loaded: total and semaphore wait durations, the rate count for
 * one currency, hotel errors and per-page timings from a nested dictionary. The constructor does
 * all the work and sets Currency before InitiObject, because the rate count is looked up by that
 * currency. ToTelemetryObject produces the model that HotelRatesLoadingEventTracking serializes.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Tracking.Events
{
    public class RatesTelemetry
    {
        /// <summary>
        /// The outer keys of ratesTelemetry become page Codes and each inner pair becomes a trace
        /// id and a duration; a null dictionary throws in the foreach.
        /// </summary>
        public RatesTelemetry(Dictionary<string, Dictionary<string, long>> ratesTelemetry, long completeDuration, long semaphorDuration, string currency, HotelInfo hotelInfo)
        {
            RatesLoadingDuration = completeDuration;
            SemaphorAwait = semaphorDuration;
            Currency = currency;
            InitiObject(hotelInfo);
            PopulatePagesStatistic(ratesTelemetry);
        }

        public List<RatePerPageTelemetry> PerPageTelemetries { get; set; }

        public string HotelChain { get; set; }

        public string HotelCode { get; set; }

        public long RatesLoadingDuration { get; }

        public long SemaphorAwait { get; }

        public int RatesAmount { get; set; }

        public string Currency { get; }

        public string Errors { get; set; }

        public RatesTelemetryModel ToTelemetryObject(bool simple)
        {
            var pages = PerPageTelemetries.Select(x => x.ToTelemetryObject(simple)).ToList();
            var result = new RatesTelemetryModel { HotelChain = HotelChain, HotelCode = HotelCode, Currency = Currency, PerPageTelemetries = pages };

            // Rate count and total duration go only into the simple form, so the detailed form
            // leaves them null and the null-skipping JSON settings omit them.
            if (simple)
            {
                result.RatesAmount = RatesAmount;
                result.RatesLoadingDuration = RatesLoadingDuration;
            }

            return result;
        }

        private void InitiObject(HotelInfo hotelInfo)
        {
            // Zero when there are no rates in any currency; otherwise the count for Currency.
            RatesAmount = hotelInfo.RatesByCurrency.Any() ? hotelInfo.RatesByCurrency[Currency].Count : 0;
            HotelCode = hotelInfo.HotelIdentifier.PropertyIdentifier;
            HotelChain = hotelInfo.HotelIdentifier.HotelChain;
            // Distinct error messages one per line, or null when there are none.
            Errors = hotelInfo.Errors != null && hotelInfo.Errors.Any() ? string.Join(System.Environment.NewLine, hotelInfo.Errors.Select(x => x.Message).Distinct()) : null;
        }

        private void PopulatePagesStatistic(Dictionary<string, Dictionary<string, long>> ratesTelemetry)
        {
            PerPageTelemetries = new List<RatePerPageTelemetry>();
            foreach (var pageTelemetry in ratesTelemetry)
            {
                var pageTelemetriesObj = new RatePerPageTelemetry(pageTelemetry.Key);
                foreach (var telemetryPair in pageTelemetry.Value)
                {
                    pageTelemetriesObj.TraceId.Add(telemetryPair.Key);
                    pageTelemetriesObj.Durations.Add(telemetryPair.Value);
                }

                PerPageTelemetries.Add(pageTelemetriesObj);
            }
        }
    }
}
