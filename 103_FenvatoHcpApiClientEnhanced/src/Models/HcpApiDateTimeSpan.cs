/*
 * Describes a span through a window range, start and end windows, and raw Start, Duration and End
 * strings.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiDateTimeSpan
	{
		/// <summary>
		/// DateWindowRange is typed HcpApiTimeInstantType here, not HcpApiDateWindowRange as in
		/// HcpApiClosedSeason.
		/// </summary>
		[JsonProperty(PropertyName = "DateWindowRange")] public HcpApiTimeInstantType DateWindowRange { get; set; }
		[JsonProperty(PropertyName = "StartDateWindow")] public HcpApiStartDateWindow StartDateWindow { get; set; }
		[JsonProperty(PropertyName = "EndDateWindow")] public HcpApiEndDateWindow EndDateWindow { get; set; }
		[JsonProperty(PropertyName = "Start")] public string Start { get; set; }
		[JsonProperty(PropertyName = "Duration")] public string Duration { get; set; }
		[JsonProperty(PropertyName = "End")] public string End { get; set; }
	}
}
