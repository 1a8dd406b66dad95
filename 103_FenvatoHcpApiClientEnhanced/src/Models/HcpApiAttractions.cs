/*
 * Holds the JSON "Attraction" array together with a LastUpdated value that stays a raw string.
 */
using Newtonsoft.Json;
using Fenvato.Hcp.ApiClientEnhanced.Models;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiAttractions
	{
		[JsonProperty(PropertyName = "Attraction")]
		public HcpApiAttraction[] Attraction { get; set; }

		[JsonProperty(PropertyName = "LastUpdated")]
		public string LastUpdated { get; set; }
	}
}
