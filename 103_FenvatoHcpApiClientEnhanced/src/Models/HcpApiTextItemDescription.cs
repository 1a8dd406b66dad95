/*
 * Holds one description text with its language, format flags and list position.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiTextItemDescription
    {
        /// <summary>
        /// Unlike the other keys here, this JSON key is the lowercase value, and serialization
        /// writes it that way.
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }

        [JsonProperty(PropertyName = "Formatted")]
        public bool? Formatted { get; set; }

        [JsonProperty(PropertyName = "TextFormat")]
        public string TextFormat { get; set; }

        [JsonProperty(PropertyName = "Language")]
        public string Language { get; set; }
        
        [JsonProperty(PropertyName = "ListItem")]
        public int? ListItem { get; set; }
    }
}
