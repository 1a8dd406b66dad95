/*
 * Holds one tax entry as it comes from the API's JSON, with each property bound to its key by the
 * JsonProperty attribute. Amounts, percentages and dates stay as strings, so callers parse them
 * and pick a format themselves. Nullable ints and bools come back null when a key is absent or
 * null, and the description arrives as an array of paragraphs.
 */
using System;
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiTax
    {
        [JsonProperty(PropertyName = "Type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "Code")]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "Percent")]
        public string Percent { get; set; }

        [JsonProperty(PropertyName = "Amount")]
        public string Amount { get; set; }

        [JsonProperty(PropertyName = "CurrencyCode")]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// DecimalPlaces is kept beside Amount and CurrencyCode, but nothing here scales the Amount
        /// string by it. Any rounding or shifting of the amount is left to the caller.
        /// </summary>
        [JsonProperty(PropertyName = "DecimalPlaces")]
        public int? DecimalPlaces { get; set; }

        [JsonProperty(PropertyName = "EffectiveDate")]
        public string EffectiveDate { get; set; }

        [JsonProperty(PropertyName = "ExpireDate")]
        public string ExpireDate { get; set; }

        /// <summary>
        /// Null means the key was absent, which is not the same as false. The nullable bool keeps
        /// those two cases apart.
        /// </summary>
        [JsonProperty(PropertyName = "ExpireDateExclusiveIndicator")]
        public bool? ExpireDateExclusiveIndicator { get; set; }

        [JsonProperty(PropertyName = "ChargeUnit")]
        public string ChargeUnit { get; set; }

        [JsonProperty(PropertyName = "ChargeFrequency")]
        public string ChargeFrequency { get; set; }

        [JsonProperty(PropertyName = "ChargeUnitExempt")]
        public int? ChargeUnitExempt { get; set; }

        [JsonProperty(PropertyName = "ChargeFrequencyExempt")]
        public int? ChargeFrequencyExempt { get; set; }

        [JsonProperty(PropertyName = "MaxChargeUnitApplies")]
        public int? MaxChargeUnitApplies { get; set; }

        [JsonProperty(PropertyName = "MaxChargefrequencyApplies")]
        public int? MaxChargefrequencyApplies { get; set; }

        [JsonProperty(PropertyName = "Description")]
        public HcpApiParagraphType[] Description { get; set; }
    }
}
