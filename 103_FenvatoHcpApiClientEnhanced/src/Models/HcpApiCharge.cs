/*
 * Models one charge: optional nested taxes and description paragraphs, flags for tax inclusion,
 * mandatory and taxable status, and unit and frequency settings with exemption and maximum counts.
 * It also holds an amount or percent with a currency and an effective period.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiCharge
	{
		[JsonProperty(PropertyName = "Taxes")] public HcpApiTaxes Taxes { get; set; }
		/// <summary>
		/// Unlike its neighbours this key is lowercase description. Newtonsoft falls back to a
		/// case-insensitive match when reading, but it writes exactly the casing given here.
		/// </summary>
		[JsonProperty(PropertyName = "description")] public HcpApiParagraphType[] Description { get; set; }
		[JsonProperty(PropertyName = "TaxInclusive")] public bool? TaxInclusive { get; set; }
		[JsonProperty(PropertyName = "MandatoryIndicator")] public bool? MandatoryIndicator { get; set; }
		[JsonProperty(PropertyName = "RPH")] public string RPH { get; set; }
		[JsonProperty(PropertyName = "TaxableIndicator")] public bool? TaxableIndicator { get; set; }
		[JsonProperty(PropertyName = "ChargeUnit")] public string ChargeUnit { get; set; }
		[JsonProperty(PropertyName = "ChargeFrequency")] public string ChargeFrequency { get; set; }
		[JsonProperty(PropertyName = "ChargeUnitExempt")] public int? ChargeUnitExempt { get; set; }
		[JsonProperty(PropertyName = "ChargeFrequencyExempt")] public int? ChargeFrequencyExempt { get; set; }
		[JsonProperty(PropertyName = "MaxChargeUnitApplies")] public int? MaxChargeUnitApplies { get; set; }
		[JsonProperty(PropertyName = "MaxChargeFrequencyApplies")] public int? MaxChargeFrequencyApplies { get; set; }
		[JsonProperty(PropertyName = "Type")] public string Type { get; set; }
		[JsonProperty(PropertyName = "Code")] public string Code { get; set; }
		/// <summary>
		/// Percent and Amount are nullable decimals, so a JSON string that is not numeric fails
		/// deserialization instead of being kept as text.
		/// </summary>
		[JsonProperty(PropertyName = "Percent")] public decimal? Percent { get; set; }
		[JsonProperty(PropertyName = "Amount")] public decimal? Amount { get; set; }
		[JsonProperty(PropertyName = "CurrencyCode")] public string CurrencyCode { get; set; }
		[JsonProperty(PropertyName = "DecimalPlaces")] public int? DecimalPlaces { get; set; }
		/// <summary>
		/// The effective and expire dates stay strings, and this class does no date parsing.
		/// </summary>
		[JsonProperty(PropertyName = "EffectiveDate")] public string EffectiveDate { get; set; }
		[JsonProperty(PropertyName = "ExpireDate")] public string ExpireDate { get; set; }
		[JsonProperty(PropertyName = "ExpireDateExclusiveIndicator")]
		public bool? ExpireDateExclusiveIndicator { get; set; }
	}
}
