/*
 * Carries one brand entry: its url, category and marketing codes, a code detail, and a nullable
 * removal flag that stays null when the key is absent.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiBrand
	{
		[JsonProperty(PropertyName = "url")] public string Url { get; set; }
		[JsonProperty(PropertyName = "categoryCode")] public string CategoryCode { get; set; }
		[JsonProperty(PropertyName = "marketing")] public string Marketing { get; set; }
		[JsonProperty(PropertyName = "codeDetail")] public string CodeDetail { get; set; }
		[JsonProperty(PropertyName = "removal")] public bool? Removal { get; set; }
	}
}
