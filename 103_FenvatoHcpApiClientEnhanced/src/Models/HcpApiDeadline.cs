/*
 * Holds an AbsoluteDeadline string alongside offset fields: a time unit, a nullable integer
 * multiplier and a drop time, none of which are combined or validated here.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiDeadline
	{
		[JsonProperty(PropertyName = "AbsoluteDeadline")] public string AbsoluteDeadline { get; set; }
		[JsonProperty(PropertyName = "OffsetTimeUnit")] public string OffsetTimeUnit { get; set; }
		[JsonProperty(PropertyName = "OffsetUnitMultiplier")] public int? OffsetUnitMultiplier { get; set; }
		[JsonProperty(PropertyName = "OffsetDropTime")] public string OffsetDropTime { get; set; }
	}
}
