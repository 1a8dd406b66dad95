using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    /// <summary>
    /// The list of the hotel's services (amenities and business services).
    /// </summary>
    public class HcpApiService
    {
        [JsonProperty(PropertyName = "Service")]
        public HcpApiServices[] Services { get; set; }
    }
}
