/*
 * JSON model that groups a hotel's affiliation sections, each a nested wrapper object mapped by
 * its JSON key. LastUpdated stays a raw string and is not parsed as a date, so its format passes
 * through unchanged.
 */
using Newtonsoft.Json;
using Fenvato.Hcp.ApiClientEnhanced.Models;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiAffiliationInfo
	{
		[JsonProperty(PropertyName = "DistribSystems")]
		public HcpApiDistribSystems DistribSystems { get; set; }

		[JsonProperty(PropertyName = "Brands")]
		public HcpApiBrands Brands { get; set; }

		[JsonProperty(PropertyName = "LoyalPrograms")]
		public HcpApiLoyalPrograms LoyalPrograms { get; set; }

		[JsonProperty(PropertyName = "Awards")]
		public HcpApiAwards Awards { get; set; }

		[JsonProperty(PropertyName = "PartnerInfos")]
		public HcpApiPartnerInfos PartnerInfos { get; set; }

		[JsonProperty(PropertyName = "Descriptions")]
		public HcpApiDescriptions Descriptions { get; set; }

		[JsonProperty(PropertyName = "LastUpdated")]
		public string LastUpdated { get; set; }
	}
}
