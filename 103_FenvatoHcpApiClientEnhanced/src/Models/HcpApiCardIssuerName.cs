/*
 * Maps the JSON key BankID onto the differently cased BankId property.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiCardIssuerName
	{
		[JsonProperty(PropertyName = "BankID")] public string BankId { get; set; }
	}
}
