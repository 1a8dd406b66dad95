/*
 * Holds before and after window strings and a nullable CrossDateAllowedIndicator flag; nothing
 * here computes a range from them.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiDateWindowRange
	{
		[JsonProperty(PropertyName = "WindowBefore")] public string WindowBefore { get; set; }
		[JsonProperty(PropertyName = "WindowAfter")] public string WindowAfter { get; set; }
		[JsonProperty(PropertyName = "CrossDateAllowedIndicator")] public bool? CrossDateAllowedIndicator { get; set; }
	}
}
