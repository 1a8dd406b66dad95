/*
 * Wraps the array of video entries under the JSON key VideoItem.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiVideoItems
    {
        [JsonProperty(PropertyName = "VideoItem")]
        public HcpApiVideoItem[] VideoItem { get; set; }
    }
}
