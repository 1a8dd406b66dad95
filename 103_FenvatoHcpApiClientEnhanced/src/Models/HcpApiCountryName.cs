/*
 * Pairs a country name from the lowercase value key with its Code string.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiCountryName
	{
		[JsonProperty(PropertyName = "value")] public string Value { get; set; }
		[JsonProperty(PropertyName = "Code")] public string Code { get; set; }
	}
}
