using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    /// <summary>
    /// One hotel asked for in a details request: its chain code and property number.
    /// </summary>
    public class HcpApiPropertyIdentifier
    {
        [JsonProperty(PropertyName = "chainCode")]
        public string ChainCode { get; set; }

        [JsonProperty(PropertyName = "propertyNumber")]
        public string PropertyNumber { get; set; }
    }
}
