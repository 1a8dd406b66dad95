/*
 * Describes a commission policy: the paying companies plus the same charge-style fields
 * HcpApiCharge has, from taxes and descriptions through charge unit and frequency limits, amount,
 * currency and effective dates. It adds a CommissionApplicability value.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiCommissionPolicy
	{
		/// <summary>
		/// An array of paying companies; it is null when the key is absent, so check it before
		/// iterating.
		/// </summary>
		[JsonProperty(PropertyName = "PaymentCompany")]
		public HcpApiPaymentCompany[] PaymentCompany { get; set; }

		[JsonProperty(PropertyName = "Taxes")] public HcpApiTaxes Taxes { get; set; }
		/// <summary>
		/// This key is a capitalized Description, whereas HcpApiCharge uses a lowercase description
		/// for the same kind of data.
		/// </summary>
		[JsonProperty(PropertyName = "Description")] public HcpApiParagraphType[] Description { get; set; }
		[JsonProperty(PropertyName = "TaxInclusive")] public bool? TaxInclusive { get; set; }
		[JsonProperty(PropertyName = "MandatoryIndicator")] public bool? MandatoryIndicator { get; set; }
		/// <summary>
		/// The Rph property reads and writes the uppercase JSON key RPH.
		/// </summary>
		[JsonProperty(PropertyName = "RPH")] public string Rph { get; set; }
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
		/// Percent and Amount are strings here but nullable decimals in HcpApiCharge, so copying
		/// values between the two needs explicit parsing.
		/// </summary>
		[JsonProperty(PropertyName = "Percent")] public string Percent { get; set; }
		[JsonProperty(PropertyName = "Amount")] public string Amount { get; set; }
		[JsonProperty(PropertyName = "CurrencyCode")] public string CurrencyCode { get; set; }
		[JsonProperty(PropertyName = "DecimalPlaces")] public int? DecimalPlaces { get; set; }
		[JsonProperty(PropertyName = "EffectiveDate")] public string EffectiveDate { get; set; }
		[JsonProperty(PropertyName = "ExpireDate")] public string ExpireDate { get; set; }
		[JsonProperty(PropertyName = "ExpireDateExclusiveIndicator")]
		public bool? ExpireDateExclusiveIndicator { get; set; }
		[JsonProperty(PropertyName = "CommissionApplicability")]
		public string CommissionApplicability { get; set; }
	}
}
