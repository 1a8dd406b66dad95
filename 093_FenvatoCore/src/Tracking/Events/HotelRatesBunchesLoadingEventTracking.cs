/*
 * Extends HotelRatesLoadingEventTrackingBase to report per-hotel rate counts and per-key loading
 * durations. GenerateTrackingObject counts hotels with rates and serialises both statistics to
 * JSON. It then hands them, with the errors, measurements and a title, to the inherited
 * DynamicTelemetryDataGenerator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Tracking.Measurements;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Tracking.Interfaces;

using Newtonsoft.Json;

namespace Fenvato.Core.Tracking.Events
{
    public class HotelRatesBunchesLoadingEventTracking : HotelRatesLoadingEventTrackingBase
    {
        public Dictionary<IHotelIdentifier, RateList> RatesLoaded { get; set; }

        public IDictionary<string, long> RatesLoadingStatistics { get; set; }

        public override DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            // Counts entries whose RateList is non-null with nonzero Capacity. A null RatesLoaded
            // yields null, which the title step turns into 0.
            var loadedRatesAmount = RatesLoaded?.Count(statistic => statistic.Value != null && statistic.Value.Capacity != 0);

            // Lazy projection: a null rate list is reported as 0 rates. JSON serialisation
            // enumerates it, turning a null dictionary into "null".
            var ratesPerHotelsStatistics = RatesLoaded?.Select(x => new RatesByHotelLoadingDimentions
            {
                HotelChain = x.Key.HotelChain,
                HotelCode = x.Key.PropertyIdentifier,
                RatesAmount = x.Value?.Count ?? 0
            });
            
            var measurments = new HotelRatesLoadingMeasurements
            {
                Duration = WatchTimer.ElapsedMilliseconds,
                HotelsAmount = ProceedItemsAmount
            };

            var ratesLoadingStatistics = RatesLoadingStatistics?.Select(y =>
            {
                // A key with exactly one colon splits into track id and codes, so T1:C1 gives T1
                // and C1. A key with no colon or with several keeps the whole key as codes and an
                // empty track id.
                var trackidCodes = y.Key.Split(new[] { ':' });
                string trackid;
                string codes;

                if (trackidCodes.Length == 2)
                {
                    trackid = trackidCodes[0];
                    codes = trackidCodes[1];
                }
                else
                {
                    trackid = string.Empty;
                    codes = y.Key;
                }

                return new HotelRatesBunchesLoadingDimentions
                {
                    TrackId = trackid,
                    Codes = codes,
                    Duration = y.Value
                };
            }
            ).ToList();

            // GetError, GetTitle, WatchTimer and ProceedItemsAmount come from
            // HotelRatesLoadingEventTrackingBase.
            return DynamicTelemetryDataGenerator(
                GetError(errorMessages),
                JsonConvert.SerializeObject(ratesPerHotelsStatistics),
                measurments,
                GetTitle(loadedRatesAmount ?? 0),
                JsonConvert.SerializeObject(ratesLoadingStatistics)
            );
        }

        public override List<DynamicTelemetryData> GenerateMultiTrackingObject(
            IEnumerable<string> errorMessages = null)
        {
            return null;
        }
    }
}
