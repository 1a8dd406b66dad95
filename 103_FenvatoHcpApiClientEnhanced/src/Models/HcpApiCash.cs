using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    /// <summary>
    /// Cash payment flag holder.
    /// </summary>
    public class HcpApiCash
    {
        /// <summary>
        /// The property is protected; Newtonsoft.Json still honours it because it carries
        /// JsonProperty.
        /// </summary>
        [JsonProperty(PropertyName = "cashIndicator")]
        protected bool? CashIndicator { get; set; }
    }
}
