/*
 * Pairs building or room text from the lowercase value key with a nullable flag read from
 * BldgNameIndicator.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiBldgRoom
	{
		[JsonProperty(PropertyName = "value")] public string Value { get; set; }
		[JsonProperty(PropertyName = "BldgNameIndicator")] public bool? BldgNameIndicator { get; set; }
	}
}
