/*
 * Describes one checkout charge: an amount or percent with currency and decimal places, a type, a
 * code detail, a removal flag, a night count, an exists code and a balance-of-stay flag.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiCheckoutCharge
	{
		/// <summary>
		/// Amount and Percent are strings here, unlike in HcpApiCharge, so their text is kept
		/// exactly as received.
		/// </summary>
		[JsonProperty(PropertyName = "Amount")] public string Amount { get; set; }
		[JsonProperty(PropertyName = "CurrencyCode")] public string CurrencyCode { get; set; }
		[JsonProperty(PropertyName = "DecimalPlaces")] public int? DecimalPlaces { get; set; }
		[JsonProperty(PropertyName = "Percent")] public string Percent { get; set; }
		[JsonProperty(PropertyName = "Type")] public string Type { get; set; }
		[JsonProperty(PropertyName = "CodeDetail")] public string CodeDetail { get; set; }
		[JsonProperty(PropertyName = "Removal")] public bool? Removal { get; set; }
		[JsonProperty(PropertyName = "NmbrOfNights")] public int? NmbrOfNights { get; set; }
		[JsonProperty(PropertyName = "ExistsCode")] public string ExistsCode { get; set; }
		[JsonProperty(PropertyName = "BalanceOfStayInd")] public bool? BalanceOfStayInd { get; set; }
	}
}
