/*
 * Wraps the contact entries read from the lowercase contactInfo key.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiContactInfos
	{
		[JsonProperty(PropertyName = "contactInfo")] public HcpApiContactInfo[] ContactInfo { get; set; }
	}
}
