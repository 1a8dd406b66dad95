/*
 * Maps one telephone record from the API JSON. The number is split into country access code, area
 * or city code, number and extension. Optional share, location, technology and use indicators come
 * with it, along with a PIN and a remark.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiTelephone
    {
        [JsonProperty(PropertyName = "RPH")]
        public string Rph { get; set; }

        /// <summary>
        /// Bound to the JSON key DefaultInd, and serialization writes that same key. Renaming this
        /// property changes only the C# callers, not the wire format.
        /// </summary>
        [JsonProperty(PropertyName = "DefaultInd")]
        public bool? FefaultInd { get; set; }

        [JsonProperty(PropertyName = "ShareSynchInd")]
        public string ShareSynchInd { get; set; }

        [JsonProperty(PropertyName = "ShareMarketInd")]
        public string ShareMarketInd { get; set; }

        [JsonProperty(PropertyName = "FormattedInd")]
        public bool? FormattedInd { get; set; }

        [JsonProperty(PropertyName = "PhoneLocationType")]
        public string PhoneLocationType { get; set; }

        /// <summary>
        /// Bound to the JSON key PhoneTechType, which is what goes on the wire whatever the
        /// property is called.
        /// </summary>
        [JsonProperty(PropertyName = "PhoneTechType")]
        public string PhoneTechTypeVV { get; set; }

        [JsonProperty(PropertyName = "PhoneUseType")]
        public string PhoneUseType { get; set; }

        [JsonProperty(PropertyName = "CountryAccessCode")]
        public string CountryAccessCode { get; set; }

        [JsonProperty(PropertyName = "AreaCityCode")]
        public string AreaCityCode { get; set; }

        [JsonProperty(PropertyName = "PhoneNumber")]
        public string PhoneNumber { get; set; }

        [JsonProperty(PropertyName = "Extension")]
        public string Extension { get; set; }

        [JsonProperty(PropertyName = "Pin")]
        public string Pin { get; set; }

        [JsonProperty(PropertyName = "Remark")]
        public string Remark { get; set; }
    }
}
