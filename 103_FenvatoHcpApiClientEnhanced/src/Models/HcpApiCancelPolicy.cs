/*
 * Groups the cancellation penalties from CancelPenalty with a nullable CancelPolicyIndicator flag
 * taken from the same JSON object.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiCancelPolicy
	{
		[JsonProperty(PropertyName = "CancelPenalty")] public HcpApiCancelPenalty[] CancelPenalty { get; set; }
		[JsonProperty(PropertyName = "CancelPolicyIndicator")] public bool? CancelPolicyIndicator { get; set; }
	}
}
