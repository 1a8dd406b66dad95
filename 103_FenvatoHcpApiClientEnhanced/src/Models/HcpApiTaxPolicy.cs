/*
 * Describes one tax policy from the API JSON. It has the same type, code, percent, amount and
 * currency fields as a tax entry. It adds validity dates, charge unit and frequency settings,
 * exemption counts and a paragraph array for the description. Every value type is nullable, so a
 * missing key deserializes to null rather than zero.
 */
using System;
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiTaxPolicy
    {
        [JsonProperty(PropertyName = "TaxDescription")]
        public HcpApiParagraphType[] TaxDescription { get; set; }

        [JsonProperty(PropertyName = "EffectiveDate")]
        public string EffectiveDate { get; set; }

        [JsonProperty(PropertyName = "ExpireDate")]
        public string ExpireDate { get; set; }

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

        /// <summary>
        /// NightsForTaxExemptionQuantity and TaxableNightsQuantity are separate nullable counts,
        /// where null means not sent rather than zero. Code that adds up nights must test HasValue
        /// first.
        /// </summary>
        [JsonProperty(PropertyName = "NightsForTaxExemptionQuantity")]
        public int? NightsForTaxExemptionQuantity { get; set; }

        [JsonProperty(PropertyName = "TaxableNightsQuantity")]
        public int? TaxableNightsQuantity { get; set; }

        [JsonProperty(PropertyName = "Type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "Code")]
        public string Code { get; set; }

        /// <summary>
        /// Percent and Amount are strings, so a number token in the JSON is read into its text
        /// form. Parse them with an invariant culture so the decimal separator does not depend on
        /// the machine's locale.
        /// </summary>
        [JsonProperty(PropertyName = "Percent")]
        public string Percent { get; set; }

        [JsonProperty(PropertyName = "Amount")]
        public string Amount { get; set; }

        [JsonProperty(PropertyName = "CurrencyCode")]
        public string CurrencyCode { get; set; }

        [JsonProperty(PropertyName = "DecimalPlaces")]
        public int? DecimalPlaces { get; set; }
    }
}
