/*
 * Adds a date window range and start and end windows to the fields inherited from HcpApiPeriod, so
 * one JSON object fills both sets.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiClosedSeason : HcpApiPeriod
	{
		[JsonProperty(PropertyName = "DateWindowRange")] public HcpApiDateWindowRange DateWindowRange { get; set; }
		[JsonProperty(PropertyName = "StartDateWindow")] public HcpApiDateWindow StartDateWindow { get; set; }
		[JsonProperty(PropertyName = "EndDateWindow")] public HcpApiDateWindow EndDateWindow { get; set; }
	}
}
