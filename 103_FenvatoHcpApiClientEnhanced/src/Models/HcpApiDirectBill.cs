/*
 * Holds direct billing details: the billed company, a single address, email and telephone, a
 * direct bill ID, a billing number and two sharing indicator strings.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiDirectBill
	{
		/// <summary>
		/// companyName, address, email and telephone are single nested objects here, not the plural
		/// wrappers that HcpApiContactInfo uses.
		/// </summary>
		[JsonProperty(PropertyName = "companyName")]
		public HcpApiCompanyName CompanyName { get; set; }
		[JsonProperty(PropertyName = "address")] public HcpApiAddress Address { get; set; }
		[JsonProperty(PropertyName = "email")] public HcpApiEmail Email { get; set; }
		[JsonProperty(PropertyName = "telephone")] public HcpApiTelephone Telephone { get; set; }
		[JsonProperty(PropertyName = "directBillID")] public string DirectBillID { get; set; }
		[JsonProperty(PropertyName = "billingNumber")] public string BillingNumber { get; set; }
		[JsonProperty(PropertyName = "shareSynchInd")] public string ShareSynchInd { get; set; }
		[JsonProperty(PropertyName = "shareMarketInd")] public string ShareMarketInd { get; set; }
	}
}
