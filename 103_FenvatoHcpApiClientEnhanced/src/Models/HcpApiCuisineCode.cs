/*
 * Describes one cuisine: its code, a nullable IsMain flag marking the main cuisine, an exists
 * code, a code detail and a nullable removal flag.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiCuisineCode
	{
		[JsonProperty(PropertyName = "Code")] public string Code { get; set; }
		[JsonProperty(PropertyName = "IsMain")] public bool? IsMain { get; set; }
		[JsonProperty(PropertyName = "ExistsCode")] public string ExistsCode { get; set; }
		[JsonProperty(PropertyName = "CodeDetail")] public string CodeDetail { get; set; }
		[JsonProperty(PropertyName = "Removal")] public bool? Removal { get; set; }
	}
}
