using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    /// <summary>
    /// One service of the hotel: an amenity code or a business service code, where it is and
    /// whether it is included. All values are kept as the raw strings sent.
    /// </summary>
    public class HcpApiServices
    {
        [JsonProperty(PropertyName = "Code")]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "BusinessServiceCode")]
        public string BusinessServiceCode { get; set; }

        [JsonProperty(PropertyName = "ProximityCode")]
        public string ProximityCode { get; set; }

        [JsonProperty(PropertyName = "Included")]
        public string Included { get; set; }
    }
}
