/*
 * Carries extension content under the JSON key any, as an array of strings.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiTpaExtensions
    {
        [JsonProperty(PropertyName = "any")]
        public string[] Any { get; set; }
    }
}
