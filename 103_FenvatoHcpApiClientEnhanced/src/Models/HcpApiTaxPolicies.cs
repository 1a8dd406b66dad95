/*
 * Wraps the TaxPolicy array, which stays null when the JSON has no such key.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiTaxPolicies
    {
        [JsonProperty(PropertyName = "TaxPolicy")]
        public HcpApiTaxPolicy[] TaxPolicy { get; set; }
    }
}
