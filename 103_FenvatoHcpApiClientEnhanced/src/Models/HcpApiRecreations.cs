using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    /// <summary>
    /// The recreation facilities in the hotel's area.
    /// </summary>
    public class HcpApiRecreations
    {
        [JsonProperty(PropertyName = "Recreation")]
        public HcpApiRecreation[] Recreation { get; set; }
    }

    /// <summary>
    /// One recreation facility: its code, where it is and whether it is included.
    /// </summary>
    public class HcpApiRecreation
    {
        [JsonProperty(PropertyName = "Code")]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "ProximityCode")]
        public string ProximityCode { get; set; }

        [JsonProperty(PropertyName = "Included")]
        public bool? Included { get; set; }
    }
}
