/*
 * Groups the individual tax entries with a total. The total Amount is read as a decimal here,
 * while each entry keeps its own amount as a string.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiTaxes
    {
        [JsonProperty(PropertyName = "Tax")]
        public HcpApiTax[] Tax { get; set; }

        [JsonProperty(PropertyName = "Amount")]
        public decimal? Amount { get; set; }

        [JsonProperty(PropertyName = "CurrencyCode")]
        public string CurrencyCode { get; set; }

        [JsonProperty(PropertyName = "DecimalPlaces")]
        public int? DecimalPlaces { get; set; }
    }
}
