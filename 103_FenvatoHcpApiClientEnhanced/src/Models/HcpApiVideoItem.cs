/*
 * Describes one video entry with its language, caption, category and version. It also keeps record
 * bookkeeping: creator, creation and modification times, last modifier and purge date. Times stay
 * as strings, so sorting by them is textual unless they are parsed. Removal is nullable, so null
 * differs from false.
 */
using System;
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiVideoItem
    {
        [JsonProperty(PropertyName = "Language")]
        public string Language { get; set; }

        [JsonProperty(PropertyName = "Caption")]
        public string Caption { get; set; }

        [JsonProperty(PropertyName = "Removal")]
        public bool? Removal { get; set; }

        [JsonProperty(PropertyName = "Version")]
        public string Version { get; set; }

        [JsonProperty(PropertyName = "CreateDateTime")]
        public string CreateDateTime { get; set; }

        [JsonProperty(PropertyName = "CreatorID")]
        public string CreatorID { get; set; }

        [JsonProperty(PropertyName = "LastModifyDateTime")]
        public string LastModifyDateTime { get; set; }

        [JsonProperty(PropertyName = "LastModifierID")]
        public string LastModifierID { get; set; }

        [JsonProperty(PropertyName = "PurgeDate")]
        public string PurgeDate { get; set; }

        [JsonProperty(PropertyName = "Category")]
        public string Category { get; set; }
    }
}
