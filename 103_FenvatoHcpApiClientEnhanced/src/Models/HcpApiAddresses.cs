/*
 * Wraps the JSON "Address" array; it stays null when the key is missing.
 */
using Newtonsoft.Json;
using Fenvato.Hcp.ApiClientEnhanced.Models;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiAddresses
	{
		[JsonProperty(PropertyName = "Address")]
		public HcpApiAddress[] Address { get; set; }
	}
}
