/*
 * Serialized per-hotel rates shape: JsonProperty shortens the keys to Chain, Code, Duration and
 * PerPage, and the nullable count and duration let the detailed form drop them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fenvato.Core.Tracking.Events
{
    public class RatesTelemetryModel
    {
        [JsonProperty(PropertyName = "Chain")]
        public string HotelChain { get; set; }

        [JsonProperty(PropertyName = "Code")]
        public string HotelCode { get; set; }

        public int? RatesAmount { get; set; }

        [JsonProperty(PropertyName = "Duration")]
        public long? RatesLoadingDuration { get; set; }

        public string Currency { get; set; }

        [JsonProperty(PropertyName = "PerPage")]
        public List<RatesPerPageTelemetryModel> PerPageTelemetries { get; set; }
    }
}
