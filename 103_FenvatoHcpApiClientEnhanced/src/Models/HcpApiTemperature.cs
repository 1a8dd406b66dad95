/*
 * Holds average high and low temperatures as whole numbers, with their unit as a string. Null
 * means a value was not sent.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiTemperature
    {
        [JsonProperty(PropertyName = "AverageHighTemp")]
        public int? AverageHighTemp { get; set; }

        [JsonProperty(PropertyName = "AverageLowTemp")]
        public int? AverageLowTemp { get; set; }

        [JsonProperty(PropertyName = "TempUnit")]
        public string TempUnit { get; set; }
    }
}
