using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    /// <summary>
    /// The content of one hotel: its identifiers, its descriptive content and its TripAdvisor
    /// rating.
    /// </summary>
    public class HcpApiResponseBody
    {
        [JsonProperty(PropertyName = "chainCode")]
        public string ChainCode { get; set; }

        [JsonProperty(PropertyName = "propertyNumber")]
        public string PropertyNumber { get; set; }

        /// <summary>
        /// The property number as the "1P" provider knows it: the chain code followed by the number.
        /// </summary>
        [JsonProperty(PropertyName = "propertyNumber1P")]
        public string PropertyNumber1P { get; set; }

        [JsonProperty(PropertyName = "hotelDescriptiveContent")]
        public HcpApiHotelDescriptiveContent HotelDescriptiveContent { get; set; }

        [JsonProperty(PropertyName = "tripAdvisorRating")]
        public HcpApiTripAdvisorData TripAdvisorRating { get; set; }
    }
}
