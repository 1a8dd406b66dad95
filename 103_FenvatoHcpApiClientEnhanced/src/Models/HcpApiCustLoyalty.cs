/*
 * Holds one customer loyalty membership: program and membership IDs, travel sector and vendor
 * codes, a primary flag, customer type and value, and sharing indicators. It also holds signup and
 * effective dates and a loyalty level given both as text and as a number.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiCustLoyalty
	{
		[JsonProperty(PropertyName = "ProgramID")] public string ProgramID { get; set; }
		[JsonProperty(PropertyName = "MembershipID")] public string MembershipID { get; set; }
		[JsonProperty(PropertyName = "TravelSector")] public string TravelSector { get; set; }
		[JsonProperty(PropertyName = "RPH")] public string Rph { get; set; }
		/// <summary>
		/// VendorCode is an array of strings, so one membership can list several vendor codes.
		/// </summary>
		[JsonProperty(PropertyName = "VendorCode")] public string[] VendorCode { get; set; }
		[JsonProperty(PropertyName = "PrimaryLoyaltyIndicator")] public bool? PrimaryLoyaltyIndicator { get; set; }
		[JsonProperty(PropertyName = "AllianceLoyaltyLevelName")] public string AllianceLoyaltyLevelName { get; set; }
		[JsonProperty(PropertyName = "CustomerType")] public string CustomerType { get; set; }
		[JsonProperty(PropertyName = "CustomerValue")] public string CustomerValue { get; set; }
		[JsonProperty(PropertyName = "Password")] public string Password { get; set; }
		[JsonProperty(PropertyName = "SingleVendorInd")] public string SingleVendorInd { get; set; }
		[JsonProperty(PropertyName = "SignupDate")] public string SignupDate { get; set; }
		[JsonProperty(PropertyName = "ShareSynchInd")] public string ShareSynchInd { get; set; }
		[JsonProperty(PropertyName = "ShareMarketInd")] public string ShareMarketInd { get; set; }
		/// <summary>
		/// The effective and expire dates stay strings, and the nullable
		/// ExpireDateExclusiveIndicator travels alongside them without being applied by this class.
		/// </summary>
		[JsonProperty(PropertyName = "EffectiveDate")] public string EffectiveDate { get; set; }
		[JsonProperty(PropertyName = "ExpireDate")] public string ExpireDate { get; set; }
		[JsonProperty(PropertyName = "ExpireDateExclusiveIndicator")] public bool? ExpireDateExclusiveIndicator { get; set; }
		/// <summary>
		/// The level appears twice, as text in LoyalLevel and as a nullable integer in
		/// LoyalLevelCode; a non-numeric LoyalLevelCode fails deserialization.
		/// </summary>
		[JsonProperty(PropertyName = "LoyalLevel")] public string LoyalLevel { get; set; }
		[JsonProperty(PropertyName = "LoyalLevelCode")] public int? LoyalLevelCode { get; set; }
	}
}
