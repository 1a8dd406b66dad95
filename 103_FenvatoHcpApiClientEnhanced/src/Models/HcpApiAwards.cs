/*
 * Wraps the JSON "Award" array; it stays null when the key is absent.
 */
using Newtonsoft.Json;
using Fenvato.Hcp.ApiClientEnhanced.Models;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiAwards
	{
		[JsonProperty(PropertyName = "Award")]
		public HcpApiAward[] Award { get; set; }
	}
}
