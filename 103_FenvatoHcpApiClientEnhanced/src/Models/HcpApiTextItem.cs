using System;
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiTextItem
    {
        [JsonProperty(PropertyName = "URL")]
        public string URL { get; set; }

        /// <summary>
        /// One item may hold several descriptions, each with its own language and format flags. The
        /// item's own Language property does not filter them.
        /// </summary>
        [JsonProperty(PropertyName = "Description")]
        public HcpApiTextItemDescription[] Description { get; set; }

        [JsonProperty(PropertyName = "Category")]
        public string Category { get; set; }

        [JsonProperty(PropertyName = "Language")]
        public string Language { get; set; }

        [JsonProperty(PropertyName = "ContentID")]
        public string ContentID { get; set; }

        [JsonProperty(PropertyName = "Title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "Author")]
        public string Author { get; set; }

        [JsonProperty(PropertyName = "CopyrightNotice")]
        public string CopyrightNotice { get; set; }

        [JsonProperty(PropertyName = "CopyrightOwner")]
        public string CopyrightOwner { get; set; }

        [JsonProperty(PropertyName = "CopyrightStart")]
        public string CopyrightStart { get; set; }

        [JsonProperty(PropertyName = "CopyrightEnd")]
        public string CopyrightEnd { get; set; }

        [JsonProperty(PropertyName = "EffectiveStart")]
        public string EffectiveStart { get; set; }

        [JsonProperty(PropertyName = "EffectiveEnd")]
        public string EffectiveEnd { get; set; }

        [JsonProperty(PropertyName = "ApplicableStart")]
        public string ApplicableStart { get; set; }

        [JsonProperty(PropertyName = "ApplicableEnd")]
        public string ApplicableEnd { get; set; }

        [JsonProperty(PropertyName = "RecordID")]
        public string RecordID { get; set; }

        [JsonProperty(PropertyName = "SourceID")]
        public string SourceID { get; set; }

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

        /// <summary>
        /// Removal is a nullable flag that keeps null and false apart. A check for removal must
        /// therefore compare with true.
        /// </summary>
        [JsonProperty(PropertyName = "Removal")]
        public bool? Removal { get; set; }
    }
}
