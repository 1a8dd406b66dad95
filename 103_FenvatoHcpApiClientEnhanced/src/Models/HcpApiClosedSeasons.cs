/*
 * Wraps the closed season entries read from the ClosedSeason key.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiClosedSeasons
	{
		[JsonProperty(PropertyName = "ClosedSeason")] public HcpApiClosedSeason[] ClosedSeason { get; set; }
	}
}
