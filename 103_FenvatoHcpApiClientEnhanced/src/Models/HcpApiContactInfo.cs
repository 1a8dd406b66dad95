/*
 * Gathers one contact: names, addresses, phones, emails, URLs and a company as nested objects. It
 * also holds a location, a profile ID and type, a last-updated string and a nullable removal flag.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiContactInfo
	{
		[JsonProperty(PropertyName = "Names")] public HcpApiNames Names { get; set; }
		/// <summary>
		/// The addresses, phones and emails keys are lowercase while the others are PascalCase; the
		/// attribute strings, not the property names, decide what is written.
		/// </summary>
		[JsonProperty(PropertyName = "addresses")] public HcpApiAddresses Addresses { get; set; }
		[JsonProperty(PropertyName = "phones")] public HcpApiPhones Phones { get; set; }
		[JsonProperty(PropertyName = "emails")] public HcpApiEmails Emails { get; set; }
		[JsonProperty(PropertyName = "URLs")] public HcpApiUrls URLs { get; set; }
		[JsonProperty(PropertyName = "CompanyName")] public HcpApiCompanyName CompanyName { get; set; }
		[JsonProperty(PropertyName = "Location")] public string Location { get; set; }
		[JsonProperty(PropertyName = "ContactProfileID")] public string ContactProfileID { get; set; }
		[JsonProperty(PropertyName = "ContactProfileType")] public string ContactProfileType { get; set; }
		[JsonProperty(PropertyName = "LastUpdated")] public string LastUpdated { get; set; }
		[JsonProperty(PropertyName = "Removal")] public bool? Removal { get; set; }
	}
}
