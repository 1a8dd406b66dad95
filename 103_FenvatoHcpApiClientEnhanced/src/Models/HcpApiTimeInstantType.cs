/*
 * Holds a time value as a string, with optional before and after windows that are also strings. A
 * nullable flag is set when the window may cross into another date.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiTimeInstantType
    {
        [JsonProperty(PropertyName = "Value")]
        public string Value { get; set; }

        [JsonProperty(PropertyName = "WindowBefore")]
        public string WindowBefore { get; set; }

        [JsonProperty(PropertyName = "WindowAfter")]
        public string WindowAfter { get; set; }

        [JsonProperty(PropertyName = "CrossDateAllowedIndicator")]
        public bool? CrossDateAllowedIndicator { get; set; }
    }
}
