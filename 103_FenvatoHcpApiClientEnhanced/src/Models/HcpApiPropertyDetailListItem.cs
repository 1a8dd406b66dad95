using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    /// <summary>
    /// One entry of a details reply: the hotel asked for, the result code of its lookup ("OK" when
    /// found) and, when found, its content.
    /// </summary>
    public class HcpApiPropertyDetailListItem
    {
        [JsonProperty(PropertyName = "chainCode")]
        public string ChainCode { get; set; }

        [JsonProperty(PropertyName = "propertyNumber")]
        public string PropertyNumber { get; set; }

        [JsonProperty(PropertyName = "searchResult")]
        public string SearchResult { get; set; }

        [JsonProperty(PropertyName = "property")]
        public HcpApiResponseBody Property { get; set; }
    }
}
