/*
 * Wraps the array of URL entries found under the JSON key URL.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiUrls
    {
        [JsonProperty(PropertyName = "URL")]
        public HcpApiUrl[] Url { get; set; }
    }
}
