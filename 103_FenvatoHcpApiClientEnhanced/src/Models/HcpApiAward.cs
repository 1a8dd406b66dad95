/*
 * JSON model for one award. Date and Rating are plain strings, so no date or number parsing
 * happens, and the flags are nullable so absent keys stay null.
 */
using Newtonsoft.Json;
using Fenvato.Hcp.ApiClientEnhanced.Models;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiAward
	{
		[JsonProperty(PropertyName = "Date")]
		public string Date { get; set; }

		[JsonProperty(PropertyName = "Provider")]
		public string Provider { get; set; }

		[JsonProperty(PropertyName = "Rating")]
		public string Rating { get; set; }

		[JsonProperty(PropertyName = "OfficialAppointmentInd")]
		public bool? OfficialAppointmentInd { get; set; }

		[JsonProperty(PropertyName = "RatingSymbol")]
		public string RatingSymbol { get; set; }

		[JsonProperty(PropertyName = "Removal")]
		public bool? Removal { get; set; }
	}
}
