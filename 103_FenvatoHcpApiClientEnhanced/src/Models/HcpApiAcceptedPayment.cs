/*
 * JSON model for one accepted form of payment, mapped by Newtonsoft.Json through the JsonProperty
 * names, so each attribute string, not the C# property name, is the wire key. The object holds one
 * nested object per kind of payment, next to shared string codes, guarantee fields and sharing
 * indicators. Any key absent from the JSON leaves its property null.
 */
using Newtonsoft.Json;
using Fenvato.Hcp.ApiClientEnhanced.Models;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiAcceptedPayment
	{
		[JsonProperty(PropertyName = "PaymentCard")]
		public HcpApiPaymentCard PaymentCard { get; set; }

		[JsonProperty(PropertyName = "BankAcct")]
		public HcpApiBankAcct BankAcct { get; set; }

		[JsonProperty(PropertyName = "DirectBill")]
		public HcpApiDirectBill DirectBill { get; set; }

		[JsonProperty(PropertyName = "Voucher")]
		public HcpApiVoucher Voucher { get; set; }

		[JsonProperty(PropertyName = "LoyaltyRedemption")]
		public HcpApiLoyaltyRedemption LoyaltyRedemption { get; set; }

		[JsonProperty(PropertyName = "MiscChargeOrder")]
		public HcpApiMiscChargeOrder MiscChargeOrder { get; set; }

		[JsonProperty(PropertyName = "Ticket")]
		public HcpApiTicket Ticket { get; set; }

		[JsonProperty(PropertyName = "Cash")]
		public HcpApiCash Cash { get; set; }

		[JsonProperty(PropertyName = "CostCenterID")]
		public string CostCenterID { get; set; }

		/// <summary>
		/// The JSON key "RPH" maps to the Rph property; renaming the property keeps the wire name,
		/// but editing the attribute string changes it.
		/// </summary>
		[JsonProperty(PropertyName = "RPH")]
		public string Rph { get; set; }

		[JsonProperty(PropertyName = "PaymentTransactionTypeCode")]
		public string PaymentTransactionTypeCode { get; set; }

		/// <summary>
		/// Nullable so that a missing indicator stays null and can be told apart from an explicit
		/// false.
		/// </summary>
		[JsonProperty(PropertyName = "GuaranteeIndicator")]
		public bool? GuaranteeIndicator { get; set; }

		[JsonProperty(PropertyName = "GuaranteeTypeCode")]
		public string GuaranteeTypeCode { get; set; }

		[JsonProperty(PropertyName = "GuaranteeID")]
		public string GuaranteeID { get; set; }

		[JsonProperty(PropertyName = "Remark")]
		public string Remark { get; set; }

		/// <summary>
		/// Both sharing indicators are kept as raw strings, not booleans, so their values pass
		/// through without conversion.
		/// </summary>
		[JsonProperty(PropertyName = "ShareSynchInd")]
		public string ShareSynchInd { get; set; }

		[JsonProperty(PropertyName = "ShareMarketInd")]
		public string ShareMarketInd { get; set; }
	}
}
