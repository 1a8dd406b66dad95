/*
 * Wraps the array of transportation entries under the JSON key Transportation.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiTransportations
    {
        [JsonProperty(PropertyName = "Transportation")]
        public HcpApiTransportation[] Transportation { get; set; }
    }
}
