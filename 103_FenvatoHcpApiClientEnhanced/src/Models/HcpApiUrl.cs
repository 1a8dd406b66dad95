/*
 * Holds the attributes of one URL entry: its ID, share indicators kept as strings, its type, and a
 * nullable flag that marks the default entry.
 */
using System;
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiUrl
    {
        [JsonProperty(PropertyName = "ID")]
        public string ID { get; set; }

        [JsonProperty(PropertyName = "ShareSynchInd")]
        public string ShareSynchInd { get; set; }

        [JsonProperty(PropertyName = "ShareMarketInd")]
        public string ShareMarketInd { get; set; }

        [JsonProperty(PropertyName = "Type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "DefaultInd")]
        public bool? DefaultInd { get; set; }
    }
}
