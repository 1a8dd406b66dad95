/*
 * Wraps the array of text items found under the JSON key Textitem.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiTextItems
    {
        [JsonProperty(PropertyName = "Textitem")]
        public HcpApiTextItem[] Textitem { get; set; }
    }
}
