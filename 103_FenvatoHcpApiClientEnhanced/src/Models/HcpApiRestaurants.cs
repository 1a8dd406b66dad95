using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    /// <summary>
    /// The restaurants of the hotel and around it.
    /// </summary>
    public class HcpApiRestaurants
    {
        [JsonProperty(PropertyName = "Restaurant")]
        public HcpApiRestaurant[] Restaurant { get; set; }
    }

    /// <summary>
    /// One restaurant; its proximity code "1" means on site.
    /// </summary>
    public class HcpApiRestaurant
    {
        [JsonProperty(PropertyName = "ProximityCode")]
        public string ProximityCode { get; set; }
    }
}
