/*
 * Bundles renovation entries, nested multimedia descriptions and a single DescriptiveText string,
 * each null when its key is absent.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiDescriptions
	{
		[JsonProperty(PropertyName = "Renovation")]
		public HcpApiRenovation[] Renovation { get; set; }
		[JsonProperty(PropertyName = "MultimediaDescriptions")]
		public HcpApiMultimediaDescriptions MultimediaDescriptions { get; set; }
		[JsonProperty(PropertyName = "DescriptiveText")]
		public string DescriptiveText { get; set; }
	}
}
