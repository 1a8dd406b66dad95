/*
 * Identifies a company by ID, short name, code and code context, with travel sector, division and
 * department strings. Every field is a string that stays null when its key is missing.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiCompanyName
	{
		[JsonProperty(PropertyName = "ID")] public string ID { get; set; }
		[JsonProperty(PropertyName = "CompanyShortName")] public string CompanyShortName { get; set; }
		[JsonProperty(PropertyName = "TravelSector")] public string TravelSector { get; set; }
		[JsonProperty(PropertyName = "Code")] public string Code { get; set; }
		[JsonProperty(PropertyName = "CodeContext")] public string CodeContext { get; set; }
		[JsonProperty(PropertyName = "Division")] public string Division { get; set; }
		[JsonProperty(PropertyName = "Department")] public string Department { get; set; }
	}
}
