/*
 * Wraps an array of meeting room codes read from the Code key.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiCodes
	{
		[JsonProperty(PropertyName = "Code")] public HcpApiMeetingRoomCode[] Code { get; set; }
	}
}
