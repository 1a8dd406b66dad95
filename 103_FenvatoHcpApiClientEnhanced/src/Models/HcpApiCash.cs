/*
 * Holds a nullable cashIndicator flag; null means the key was absent.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiCash
    {
        [JsonProperty(PropertyName = "cashIndicator")]
        public bool? CashIndicator { get; set; }
    }
}
