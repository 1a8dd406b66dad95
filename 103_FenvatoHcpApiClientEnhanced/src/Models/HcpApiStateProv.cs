using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    /// <summary>
    /// State or province name text with its code.
    /// </summary>
    public class HcpApiStateProv
    {
        [JsonProperty(PropertyName = "value")] public string Value { get; set; }
        [JsonProperty(PropertyName = "StateCode")] public string StateCode { get; set; }
    }
}
