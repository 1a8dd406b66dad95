/*
 * JSON model with one nested wrapper per kind of area information around a hotel; any section
 * absent from the JSON stays null.
 */
using Newtonsoft.Json;
using Fenvato.Hcp.ApiClientEnhanced.Models;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiAreaInfo
	{
		[JsonProperty(PropertyName = "RefPoints")]
		public HcpApiRefPoints RefPoints { get; set; }

		[JsonProperty(PropertyName = "Attractions")]
		public HcpApiAttractions Attractions { get; set; }

		[JsonProperty(PropertyName = "Recreations")]
		public HcpApiRecreations Recreations { get; set; }

		[JsonProperty(PropertyName = "OtherHotels")]
		public HcpApiOtherHotels OtherHotels { get; set; }
	}
}
