/*
 * JSON model for an amount or percentage with its basis and taxes. Amount and Percent are strings,
 * so no numeric parsing or rounding happens on deserialization, and DecimalPlaces is read
 * separately as a nullable int.
 */
using Newtonsoft.Json;
using Fenvato.Hcp.ApiClientEnhanced.Models;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiAmountPercent
	{
		[JsonProperty(PropertyName = "OverriddenAmountIndicator")]
		public bool? OverriddenAmountIndicator { get; set; }

		[JsonProperty(PropertyName = "TaxInclusive")]
		public bool? TaxInclusive { get; set; }

		[JsonProperty(PropertyName = "FeesInclusive")]
		public bool? FeesInclusive { get; set; }

		[JsonProperty(PropertyName = "NmbrOfNights")]
		public int? NmbrOfNights { get; set; }

		[JsonProperty(PropertyName = "BasisType")]
		public string BasisType { get; set; }

		[JsonProperty(PropertyName = "Percent")]
		public string Percent { get; set; }

		[JsonProperty(PropertyName = "Amount")]
		public string Amount { get; set; }

		[JsonProperty(PropertyName = "CurrencyCode")]
		public string CurrencyCode { get; set; }

		[JsonProperty(PropertyName = "DecimalPlaces")]
		public int? DecimalPlaces { get; set; }

		[JsonProperty(PropertyName = "ApplyAs")]
		public string ApplyAs { get; set; }

		[JsonProperty(PropertyName = "Taxes")]
		public HcpApiTaxes Taxes { get; set; }
	}
}
