/*
 * Wraps the list of blackout date spans read from the BlackoutDate key.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiBlackoutDate
	{
		[JsonProperty(PropertyName = "BlackoutDate")] public HcpApiDateTimeSpan[] BlackoutDate { get; set; }
	}
}
