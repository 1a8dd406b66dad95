/*
 * Wraps the brand entries read from the Brand key as an array.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiBrands
	{
		[JsonProperty(PropertyName = "Brand")] public HcpApiBrand[] Brand { get; set; }
	}
}
