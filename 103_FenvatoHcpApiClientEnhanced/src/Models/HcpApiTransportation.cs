/*
 * Describes one transportation option from the API JSON: its code, charge unit, inclusion and
 * removal flags, travel time, price and identifier. It also nests multimedia descriptions and
 * operation schedules. HcpApiTransportations wraps an array of these.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiTransportation
    {
        [JsonProperty(PropertyName = "NotificationRequired")]
        public string NotificationRequired { get; set; }

        [JsonProperty(PropertyName = "TransportationCode")]
        public string TransportationCode { get; set; }

        [JsonProperty(PropertyName = "ChargeUnit")]
        public string ChargeUnit { get; set; }

        [JsonProperty(PropertyName = "Included")]
        public bool? Included { get; set; }

        [JsonProperty(PropertyName = "CodeDetail")]
        public string CodeDetail { get; set; }

        [JsonProperty(PropertyName = "Removal")]
        public bool? Removal { get; set; }

        [JsonProperty(PropertyName = "Description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "TypicalTravelTime")]
        public string TypicalTravelTime { get; set; }

        [JsonProperty(PropertyName = "Amount")]
        public string Amount { get; set; }

        [JsonProperty(PropertyName = "CurrencyCode")]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// DecimalPlaces is a string here, unlike the int? used by the tax models. Rounding logic
        /// shared between them must parse this value first.
        /// </summary>
        [JsonProperty(PropertyName = "DecimalPlaces")]
        public string DecimalPlaces { get; set; }

        [JsonProperty(PropertyName = "ExistsCode")]
        public string ExistsCode { get; set; }

        [JsonProperty(PropertyName = "ID")]
        public string ID { get; set; }

        /// <summary>
        /// Nested objects stay null when their keys are absent. A caller walking into
        /// MultimediaDescriptions or OperationSchedules must check each level.
        /// </summary>
        [JsonProperty(PropertyName = "MultimediaDescriptions")]
        public HcpApiMultimediaDescriptions MultimediaDescriptions { get; set; }

        [JsonProperty(PropertyName = "OperationSchedules")]
        public HcpApiOperationSchedules OperationSchedules { get; set; }

        [JsonProperty(PropertyName = "DescriptiveText")]
        public string DescriptiveText { get; set; }
    }
}
